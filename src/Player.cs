/*
 * Drives the bird: at Awake it applies the saved skin and language and resets the static score.
 * The EatZone1–3 input handlers each briefly enable one of three eat colliders. OnTriggerEnter2D
 * destroys whatever enters and adds a point for fruit. On a bomb it sets the static death flags,
 * picks a localized death message and runs a coroutine that plays the death sequence before
 * calling GameOver. Update refreshes the score label and turns expired colliders off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

	// How Player Eats:
	// There are 3 zones for eating: Left (Zone 1), Middle (Zone 2), Right (Zone 3)
	float eatLag = 0.1f;
	/// <summary>
	/// Time of the last accepted lick; all three zones share this one cooldown.
	/// </summary>
	float canEat;
	/// <summary>
	/// Time per zone after which Update disables that zone's collider.
	/// </summary>
	float[] eatTime = new float[3];


	public Text scoreText;

	public static bool bombDeath;

	public string[] bombDeathMessage;
	public string[] bombDeathMessageChinese;
	public string[] bombDeathMessageSpanish;

	public AudioSource eatSound;
	public AudioSource lickSound;

	private Animator animator;

	public Fire a;

	[HideInInspector]
	public static int score;

	public Collider2D[] eat;

	public AudioSource gasSound;
	public AudioSource bombSound;

	public GameObject clearBoard;

	public string scoreTextLanguage;

	
	void Awake ()
	{
		Application.targetFrameRate = 60;
	
		animator = GetComponent<Animator> ();

		// Skin 0, or any unlisted value, sets no flag and leaves the animator's default skin.
		switch (Skin_Manager_Script.skinChoice) {
		case 1:				// PINK
			animator.SetBool ("Pink Skin", true);
			break;
		case 2:				// BLUE
			animator.SetBool ("Blue Skin", true);
			break;
		case 3:				// GREEN
			animator.SetBool ("Green Skin", true);
			break;
		case 4:             // YELLOW
			animator.SetBool("Yellow Skin", true);
			break;
		case 5:				// PURPLE
			animator.SetBool ("Purple Skin", true);
			break;
		case 6:				// BLACK
			animator.SetBool ("Black Skin", true);
			break;
		case 7:				// WHITE
			animator.SetBool ("White Skin", true);
			break;
		case 8:				// GREY
			animator.SetBool ("Grey Skin", true);
			break;
		case 9:				// SPECTRAL
			animator.SetBool ("Spectral Skin", true);
			break;
		case 10:			// SPIRIT
			animator.SetBool ("Spirit Skin", true);
			break;
		case 11:			// SUBMERGED
			animator.SetBool ("Submerged Skin", true);
			break;
		case 12:			// DERP
			animator.SetBool ("Derp Skin", true);
			break;
		case 13:			// NINJA
			animator.SetBool ("Ninja Skin", true);
			break;
		default:
			break;
		}

		// For any other value, scoreTextLanguage keeps its Inspector value.
		switch (LanguageChanger.languageChoice) {
		case 0:				// ENGLISH
			scoreTextLanguage = "Score";
			break;
		case 1:				// CHINESE
			scoreTextLanguage = "得分";
			break;
		case 2:				// SPANISH
			scoreTextLanguage = "Puntuación";
			break;
		default:
			break;
		}

		// The score is static, so it must be reset for each new round.
		score = 0;

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Runs before the tag check, so every object that enters is destroyed, whatever its tag.
		Destroy(other.gameObject);
		if (other.tag == "Fruit") {
			eatSound.Play ();
			score = score + 1;
		} else if (other.tag == "Bomb") {
			bombDeath = true;
			Fire.gameOver = true;
			// Started by name, so this string must match the coroutine's method name.
			StartCoroutine ("BirdAlkaseltzerDeath");

			switch (LanguageChanger.languageChoice) {
			case 0:				// ENGLISH
				// The int overload of Random.Range excludes its upper bound, so the index stays in
				// range as long as the array is non-empty.
				GameOverMessageScript.message = bombDeathMessage[Random.Range (0, bombDeathMessage.Length)];
				break;
			case 1:				// CHINESE
				GameOverMessageScript.message = bombDeathMessageChinese[Random.Range (0, bombDeathMessageChinese.Length)];
				break;
			case 2:				// SPANISH
				GameOverMessageScript.message = bombDeathMessageSpanish[Random.Range (0, bombDeathMessageSpanish.Length)];
				break;
			default:
				break;
			}
		}
	}


	IEnumerator BirdAlkaseltzerDeath ()
	{
		a.DisableZones ();
		animator.SetBool ("Revive", false);
		// clearBoard stays active for the 1.3 s plus 0.3 s of the death sequence.
		clearBoard.SetActive(true);
		animator.SetTrigger ("Bird Poof");
		gasSound.Play ();
		yield return new WaitForSeconds (1.3f);
		animator.SetTrigger ("Bird Explosion");
		bombSound.Play ();
		yield return new WaitForSeconds (0.3f);
		clearBoard.SetActive (false);
		a.GameOver ();
	}
		
	void Update ()
	{

		scoreText.text = scoreTextLanguage + ": " + score;
		
		for (int i = 0; i < 3; i++) {
			// A collider enabled at t = 5.00 gets an eatTime of 5.05 and is switched off on the
			// first frame after that.
			if (Time.time > eatTime [i]) {
				eat [i].enabled = false;
			}
		}
	}

	public void EatZone1()
	{
		// With eatLag at 0.1, a lick at 1.00 blocks every zone until Time.time passes 1.10.
		if (canEat < Time.time - eatLag) {
			lickSound.Play ();
			animator.SetTrigger ("BirdEatZone1");
			eatTime [0] = Time.time + 0.05f;
			eat [0].enabled = true;
			canEat = Time.time;
		}
	}

	public void EatZone2()
	{
		if (canEat < Time.time - eatLag) {
			lickSound.Play ();
			animator.SetTrigger ("BirdEatZone2");
			eatTime [1] = Time.time + 0.05f;
			eat [1].enabled = true;
			canEat = Time.time;
		}
	}
	public void EatZone3()
	{
		if (canEat < Time.time - eatLag) {
			lickSound.Play ();
			animator.SetTrigger ("BirdEatZone3");
			eatTime [2] = Time.time + 0.05f;
			eat [2].enabled = true;
			canEat = Time.time;
		}
	}
}
