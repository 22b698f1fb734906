using UnityEngine;
using UnityEngine.UI;

public class GameOverMessageScript : MonoBehaviour {

	[HideInInspector]
	private Text gameOverMessage;

	/// <summary>
	/// Static so game over code can set it without a reference; null clears the text.
	/// </summary>
	public static string message;

	// Use this for initialization
	void Start () {
		gameOverMessage = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copied every frame so changes appear immediately.
		gameOverMessage.text = message;
	}
}
