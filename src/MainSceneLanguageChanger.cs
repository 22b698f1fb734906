/*
 * Applies the static LanguageChanger.languageChoice once at Start by activating one of three
 * index-matched GameObject arrays and deactivating the others. If no choice was ever set, the
 * static default of 0 shows English; values outside 0–2 change nothing.
 */
using UnityEngine;

public class MainSceneLanguageChanger : MonoBehaviour
{
	public GameObject[] englishArray;
	public GameObject[] chineseArray;
	public GameObject[] spanishArray;

	void Start ()
	{
		switch (LanguageChanger.languageChoice) {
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
		case 2:			// SPANISH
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
