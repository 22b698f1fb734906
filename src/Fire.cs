/*
 * Runs a round's start-up and its game-over path. Start loads the saved high score from PlayerData
 * and shows it in the chosen language. Unless a game over is still flagged, it resets the death
 * flags, and it also sets up the revive button and ads. FruitDrop switches to the dropped zone's
 * camera in slow motion and disables the zones; after a 0.5 scaled-second wait it calls GameOver,
 * which freezes time, shows the game-over menu and saves a new best score. The static gameOver and
 * burnedFruit flags are shared with ButtonControllerScript.AdResult, which resets them on a
 * revive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Fire : MonoBehaviour {

	public GameObject[] zoneButtons;
	public GameObject[] zoneChild;
	public Camera mainCamera, zone1Camera, zone2Camera, zone3Camera;
	public Text highScoreText;
	public GameObject burnedFruitImage, bombImage, reviveButton;
	public Player player;
	public AudioSource gameOverSound;
    public GameObject gameOverMenu;
	public string[] fruitBurningMessageEnglish;
	public string[] fruitBurningMessageChinese;
	public string[] fruitBurningMessageSpanish;
    public ButtonControllerScript bcs;
    public GameObject[] toTurnOff;

	private Camera dropZone;
    /// <summary>
    /// Static, so these values outlive scene loads; Start and AdResult reset the flags.
    /// </summary>
    public static bool burnedFruit;
    public static int highScore;
	[HideInInspector]
    public static bool gameOver = false;



    // Use this for initialization
    void Start () {

		if(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerData"))) {
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder accepts only HighScore; any other type in the file throws
            // SerializationException, which Start does not catch.
            formatter.Binder = new HighScoreBinder();
            FileStream stream = File.Open(Path.Combine(Application.persistentDataPath, "PlayerData"), FileMode.Open);
            HighScore data = (HighScore)formatter.Deserialize(stream);
            stream.Close();
            highScore = data.highScore;
        }
        else {
            highScore = 0;
        }
		// Language choices other than 0, 1 or 2 leave the text as set in the scene.
		if(LanguageChanger.languageChoice == 0) {
			highScoreText.text = ("High Score: " + highScore);
		}
		else if(LanguageChanger.languageChoice == 1) {
			highScoreText.text = ("高分: " + highScore);
		}
		else if(LanguageChanger.languageChoice == 2) {
			highScoreText.text = ("Puntuación Más Alta: " + highScore);
		}

		// Skipped when a game over is still flagged from before the scene loaded, so the death
		// images and flags keep their state.
		if(gameOver == false) {
			turnOnOffBackground(true);
			burnedFruitImage.SetActive(false);
			bombImage.SetActive(false);
			burnedFruit = false;
			Player.bombDeath = false;
			
		}

        // The revive button shows only while a revive remains, and ads are initialized only in
        // that case.
        reviveButton.SetActive(bcs.getCanRevive());
        if (!Advertisement.isInitialized && bcs.getCanRevive()) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
	}

	/// <summary>
	/// zone selects the zone camera, 0 to 2; other values leave dropZone unchanged, and GameOver later
	/// disables it.
	/// </summary>
	public void FruitDrop(int zone) {
		mainCamera.enabled = false;
		switch(zone) {
			case 0:
				gameOverSound.Play();
				zone1Camera.enabled = true;
				zone2Camera.enabled = false;
				zone3Camera.enabled = false;
                // At 0.3 scale, the 0.5 second wait in FruitDropGameOver lasts about 1.67 real
                // seconds.
                Time.timeScale = 0.3f;
				dropZone = zone1Camera;
				break;
			case 1:
				gameOverSound.Play();
				zone2Camera.enabled = true;
				zone1Camera.enabled = false;
				zone3Camera.enabled = false;
                Time.timeScale = 0.3f;
				dropZone = zone2Camera;
				break;
			case 2:
				gameOverSound.Play();
				zone3Camera.enabled = true;
				zone2Camera.enabled = false;
				zone1Camera.enabled = false;
                Time.timeScale = 0.3f;
				dropZone = zone3Camera;
				break;
		}

		DisableZones();

		// Set before the coroutine starts, since GameOver does nothing unless gameOver is true.
		gameOver = true;
		burnedFruit = true;

		StartCoroutine("FruitDropGameOver");

		if(LanguageChanger.languageChoice == 0) {
			// Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
			// be picked; an empty array throws.
			GameOverMessageScript.message = fruitBurningMessageEnglish[UnityEngine.Random.Range(0, fruitBurningMessageEnglish.Length)];
		}
		else if(LanguageChanger.languageChoice == 1) {
			GameOverMessageScript.message = fruitBurningMessageChinese[UnityEngine.Random.Range(0, fruitBurningMessageChinese.Length)];
		}
		else if(LanguageChanger.languageChoice == 2) {
			GameOverMessageScript.message = fruitBurningMessageSpanish[UnityEngine.Random.Range(0, fruitBurningMessageSpanish.Length)];
		}
	}

	public void DisableZones() {
		// zoneButtons is indexed by zoneChild's length, so it must have at least as many entries.
		for(int i = 0; i < zoneChild.Length; i++) {
			zoneChild[i].SetActive(false);
			zoneButtons[i].SetActive(false);
		}
	}

	public void EnableZones() {
		for(int i = 0; i < zoneChild.Length; i++) {
			zoneChild[i].SetActive(true);
			zoneButtons[i].SetActive(true);
		}
	}

	private IEnumerator FruitDropGameOver() {
		yield return new WaitForSeconds(0.5f);
		GameOver();
	}
	
	public void GameOver() {
		if(gameOver == true) {
			Animator playerAnimator = player.GetComponent<Animator>();
            // Clears the Revive flag that AdResult sets, so a later revive can raise it again.
            playerAnimator.SetBool("Revive", false);
            if (!Advertisement.isInitialized && bcs.getCanRevive()) {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            }
            else if (!bcs.getCanRevive()) {
                reviveButton.SetActive(false);
            }
            // A burn takes priority over a bomb death. If neither flag is set, time keeps running
            // and no menu appears, but the background still turns off.
            if (burnedFruit == true) {
				dropZone.enabled = false;
				mainCamera.enabled = true;
                Time.timeScale = 0;
				gameOverMenu.SetActive(true);
				burnedFruitImage.SetActive(true);
			}
			else if(Player.bombDeath == true) {
                Time.timeScale = 0;
				gameOverMenu.SetActive(true);
				bombImage.SetActive(true);
			}
			turnOnOffBackground(false);
			// The in-memory highScore is not raised here; the next Start reads the new value from
			// the file. The same score also goes to the Play Games leaderboard.
			if(Player.score > highScore) {
				BinaryFormatter formatter = new BinaryFormatter();
            	FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, "PlayerData"));
            
            	HighScore data = new HighScore();
            	data.highScore = Player.score;

            	formatter.Serialize(stream, data);
            	stream.Close();
				GooglePlayScript.AddScoreToLeaderboard(GPGSIds.leaderboard_high_score, Player.score);
			}
		}

	}

	public void turnOnOffBackground(bool onOff) {
		for(int i = 0; i < toTurnOff.Length; i++) {
			toTurnOff[i].SetActive(onOff);
		}
	}

	
}

class HighScoreBinder : SerializationBinder {

	public override Type BindToType(string assemblyName, string typeName) {
		// Only the type's full name is matched; the assembly name is ignored.
		if(typeName == typeof(HighScore).FullName) {
			return typeof(HighScore);
		}
		throw new SerializationException("Unexpected type in save data: " + typeName);
	}
}
