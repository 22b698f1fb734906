/*
 * Holds the skin choice and purchase flag that Skin_Manager_Script writes as JSON.
 */
using UnityEngine;

[System.Serializable]
public class SkinData {

	public int skinChoice;
	public bool itemBought;
}
