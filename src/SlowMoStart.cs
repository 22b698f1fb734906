/*
 * Maps this trigger's zone1–zone3 tag to index 0–2 and passes it to FruitDrop when fruit enters;
 * any other tag is ignored.
 */
using UnityEngine;

public class SlowMoStart : MonoBehaviour
{

	public Fire a;

	public void OnTriggerEnter2D (Collider2D other)
	{	
		if (other.tag == "Fruit") {
			switch (this.gameObject.tag) {
			case "zone1":
				a.FruitDrop (0);
				break;
			case "zone2":
				a.FruitDrop (1);
				break;
			case "zone3":
				a.FruitDrop(2);
				break;
			}
		}
	}
}
