/*
 * Keeps the chosen language (0 English, 1 Chinese, 2 Spanish) in the static languageChoice and
 * stores it as JSON in a "Language" file under persistentDataPath. It shows only the matching set
 * of GameObjects. Start loads the file, or falls back to 0, and ticks the matching toggle. Each
 * ChangeTo handler acts only when its toggle turns on; it then plays the click, saves and swaps
 * the objects. Other scenes read languageChoice directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LanguageChanger : MonoBehaviour
{
	public AudioSource click;
	public GameObject[] englishArray;
	public GameObject[] chineseArray;
	public GameObject[] spanishArray;
	public Toggle[] languageToggles;

	public static int languageChoice;

	void Start ()
	{
		if (File.Exists (Path.Combine (Application.persistentDataPath, "Language"))) {
			// If the "Language" file exists -> read the file.
			Language data = JsonUtility.FromJson<Language> (File.ReadAllText (Path.Combine (Application.persistentDataPath, "Language")));
			// Take language info from file and EQUATE this to language choice
			languageChoice = data.languageChoice;
			// Objects are swapped only when a saved file exists; without one, the scene keeps its
			// authored state.
			SwapLanguageInGame();
		} else {
			languageToggles[0].isOn = true;
			languageChoice = 0;
		}

		// Values outside 0–2 tick no toggle.
		switch (languageChoice) {
		case 0:
			languageToggles [0].isOn = true;
			break;
		case 1:
			languageToggles [1].isOn = true;
			break;
		case 2:
			languageToggles [2].isOn = true;
			break;
		default:
			break;
		
		}
	}

	public void ChangeToEnglish(bool choice){
		if (choice == true) {
			click.Play ();
			languageChoice = 0;
			Save ();
			SwapLanguageInGame ();
		}
	}

	public void ChangeToChinese(bool choice){
		if (choice == true) {
			click.Play ();
			languageChoice = 1;
			Save ();
			SwapLanguageInGame ();
		}
	}

	public void ChangeToSpanish(bool choice){
		if (choice == true) {
			click.Play ();
			languageChoice = 2;
			Save ();
			SwapLanguageInGame ();
		}
	}

	public void Save(){
		// File name will be called "Language"
		Language data = new Language ();
		data.languageChoice = languageChoice;
		// Write the data into the file.
		File.WriteAllText (Path.Combine (Application.persistentDataPath, "Language"), JsonUtility.ToJson (data));
	}

	/// <summary>
	/// Loops over englishArray.Length, so chineseArray and spanishArray need at least as many
	/// entries, matched by index.
	/// </summary>
	public void SwapLanguageInGame(){
		switch (languageChoice) {
		case 0:				// ENGLISH
			for (int i = 0; i < englishArray.Length; i++) {
				spanishArray [i].SetActive (false);
				englishArray [i].SetActive (true);
				chineseArray [i].SetActive (false);
			}
			break;
		case 1:				// CHINESE
			for (int i = 0; i < englishArray.Length; i++) {
				spanishArray [i].SetActive (false);
				englishArray [i].SetActive (false);
				chineseArray [i].SetActive (true);
			}
			break;
		case 2:				// SPANISH
			for (int i = 0; i < englishArray.Length; i++) {
				spanishArray [i].SetActive (true);
				englishArray [i].SetActive (false);
				chineseArray [i].SetActive (false);
			}
			break;
		default:
			break;
		}
	}
}

[System.Serializable]
public class Language{
	/// <summary>
	/// JsonUtility maps by field name, so renaming this field stops saved files from loading the
	/// choice.
	/// </summary>
	public int languageChoice;
}
