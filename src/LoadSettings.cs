using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class LoadSettings : MonoBehaviour
{
	/// <summary>
	/// Static so other scenes, such as MuteMusic, read the loaded settings.
	/// </summary>
	public static bool muteMusic;
	public static bool mute;
	public Toggle musicToggle;
	public Toggle muteToggle;

	void Start ()
	{	
		// If there is no file called "MuteData"
		if (!File.Exists (Path.Combine (Application.persistentDataPath, "MuteData"))) {
			Settings data = new Settings ();
			data.muteMusic = false;
			data.mute = false;
			BinaryFormatter formatter = new BinaryFormatter ();
			FileStream stream = File.Create (Path.Combine (Application.persistentDataPath, "MuteData"));
			formatter.Serialize (stream, data);
			stream.Close ();
			mute = false;
			muteMusic = false;
		}  else if (File.Exists (Path.Combine (Application.persistentDataPath, "MuteData"))) {
			// If the "MuteData" file exists-> read the file.
			BinaryFormatter formatter = new BinaryFormatter ();
			FileStream stream = File.Open (Path.Combine (Application.persistentDataPath, "MuteData"), FileMode.Open);
			// The cast expects a Settings object; a file holding anything else throws here.
			Settings data = (Settings)formatter.Deserialize (stream);
			stream.Close ();
			// Take mute info from file and EQUATE this to static variable we will want to call in any scene
			muteMusic = data.muteMusic;
			mute = data.mute;

			// Below takes static variable and checks if file said True or False
			if (muteMusic == true) {
				// Only turns toggles on; a false value leaves the toggle as the scene set it.
				musicToggle.isOn = true;
			}

			if (mute == true) {
				muteToggle.isOn = true;
			}
		}
	}
}
