/*
 * At Start, applies the static LoadSettings flags: it flips the music source's mute state, and the
 * mute flag silences the global AudioListener.
 */
using UnityEngine.UI;
using UnityEngine;

public class MuteMusic : MonoBehaviour
{
	public AudioSource music;

	void Start (){
		if (LoadSettings.muteMusic == true) {
			music.mute = !music.mute;
		}

		if (LoadSettings.mute == true) {
			AudioListener.volume = 0;
		}
	}
		
}
