using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LoadSettings : MonoBehaviour
{
	public static bool muteMusic;
	public static bool mute;
	public Toggle musicToggle;
	public Toggle muteToggle;

	void Start ()
	{	
		// If there is no file called "MuteData"
		if (!File.Exists (Application.persistentDataPath + "MuteData")) {
			Settings data = new Settings ();
			data.muteMusic = false;
			data.mute = false;
			File.WriteAllText (Application.persistentDataPath + "MuteData", JsonUtility.ToJson (data));
			mute = false;
			muteMusic = false;
		}  else if (File.Exists (Application.persistentDataPath + "MuteData")) {
			// If the "MuteData" file exists-> read the file.
			Settings data = JsonUtility.FromJson<Settings> (File.ReadAllText (Application.persistentDataPath + "MuteData"));
			// Take mute info from file and EQUATE this to static variable we will want to call in any scene
			muteMusic = data.muteMusic;
			mute = data.mute;

			// Below takes static variable and checks if file said True or False
			if (muteMusic == true) {
				musicToggle.isOn = true;
			}

			if (mute == true) {
				muteToggle.isOn = true;
			}
		}
	}
}
