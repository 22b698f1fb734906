/*
 * Scrolls the object downward from its start position, wrapping back every tileSizeZ units.
 */
using UnityEngine;

public class TreeScroller : MonoBehaviour
{

	public float scrollSpeed;
	public float tileSizeZ;

	private Vector2 startPosition;

	// Use this for initialization
	void Start ()
	{
		startPosition = transform.position;
	}

	void Update ()
	{
		// A speed of 2 and a tile of 10 at t = 6 give 12, which wraps to 2.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector2.down * newPosition;
	}
}
