/*
 * Spawns random drops and occasional bombs at random spawn points and speeds play up over time.
 * Start resets the gravity of the bomb and drop objects to 0.2 and starts an endless spawn loop.
 * Every 10 seconds, FixedUpdate raises the difficulty by shrinking max, the upper bound of the
 * random waits, and adding gravity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnThings : MonoBehaviour
{
	public GameObject[] Drops;

	public GameObject bomb;

	public Transform[] spawnPosition;

	private Rigidbody2D grav;

	private float max;
	private float levelUP;

	void Start ()
	{
		bomb.GetComponent<Rigidbody2D> ().gravityScale = 0.2f;
		for (int i = 0; i < Drops.Length; i++) {
			Drops [i].GetComponent<Rigidbody2D> ().gravityScale = 0.2f;
		}

		levelUP = 0;
		max = 2;
		StartCoroutine (SpawnFruits ());
	}

	IEnumerator SpawnFruits (){

		while (true) {
			Instantiate (Drops [Random.Range (0, Drops.Length)], spawnPosition [Random.Range (0, spawnPosition.Length)].position, Quaternion.Euler (0, 0, randomRotation ()));
			yield return new WaitForSeconds (randomNumber ());
			// About a 30% chance after each drop; the bomb comes between two extra random waits.
			if (Random.Range (0.0f, 1.0f) <= 0.3f) {
				yield return new WaitForSeconds (randomNumber ());
				Instantiate (bomb, spawnPosition [Random.Range (0, spawnPosition.Length)].position, Quaternion.Euler (0, 0, randomRotation ()));
				yield return new WaitForSeconds (randomNumber ());
			}
		}
	}

	void FixedUpdate (){
		// max falls 2 → 1.75 → … → 0.25 over seven steps, about 70 s, then stops changing; gravity
		// rises 0.2 per step, reaching 1.6.
		if (Time.timeSinceLevelLoad > levelUP + 10 && max > 0.25) {
			levelUP = Time.timeSinceLevelLoad;
			max -= 0.25f;
			if (Drops [0].GetComponent<Rigidbody2D> ().gravityScale <= 2) {
				bomb.GetComponent<Rigidbody2D> ().gravityScale += 0.2f;
				for (int i = 0; i < Drops.Length; i++) {
					Drops [i].GetComponent<Rigidbody2D> ().gravityScale += 0.2f;
				}
			}
		}
	}

	float randomNumber (){
		return Random.Range (0.1f, max);
	}

	float randomRotation (){
		return Random.Range (0f, 359f);
	}
}
