/*
 * Trigger that destroys any object tagged Fruit or Bomb that enters it.
 */
using UnityEngine;

public class ClearBoard : MonoBehaviour {

	public void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Fruit" || (other.tag == "Bomb")) {
            Destroy(other.gameObject);
        }
    }
}
