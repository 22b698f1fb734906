/*
 * Destroys every object whose 2D collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class Destroyer_Script : MonoBehaviour {

    public void OnTriggerEnter2D(Collider2D other) {
        Destroy(other.gameObject);
    }

}
