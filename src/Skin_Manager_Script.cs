/*
 * Manages skin selection and the unlock purchase. Player reads the static skinChoice (0 is the
 * default skin, 1–13 the others). It is saved with the purchase flag as JSON in a "Skin" file
 * under persistentDataPath. Start disables the component, so Update, which polls checkPurchase
 * each frame, runs only after startChecking enables it; checkPurchase stops the polling itself
 * once it finds the purchase. Each skin handler acts only when its toggle turns on, then saves.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Skin_Manager_Script : MonoBehaviour
{
	public Toggle[] skinToggles;
	public GameObject[] skinPage1Obj;
	public static int skinChoice;
	public GameObject buySkinsButton;
	public GameObject buySkinsImage;

	/// <summary>
	/// Set in Awake; IAPManager calls checkPurchase and skinsUnlocked through it.
	/// </summary>
	public static Skin_Manager_Script instance;

	private bool itemBought;


	public void Awake ()
	{
		instance = this;

	}

	public void Update ()
	{
		checkPurchase();
	}

	public void Start ()
	{
		Debug.Log (itemBought);
		// Stops the per-frame Update polling until startChecking is called.
		this.enabled = false;
		itemBought = false;
		// IAPManager.Instance must be set by this point. A store that is already initialized is
		// checked now; otherwise OnInitialized runs the check later.
		if (IAPManager.Instance.IsInitialized ()) {
			checkPurchase ();
		}
		// on Start Check if Game has saved prior to file name "Skin".
		if (File.Exists (Path.Combine (Application.persistentDataPath, "Skin"))) {
			// If exists then read that file called "Skin" into the Save Data class
			SkinData data = JsonUtility.FromJson<SkinData> (File.ReadAllText (Path.Combine (Application.persistentDataPath, "Skin")));
			// Take the skinChoice variable and save it into the static skinChoice.
			// You can use the static variable from script to script
			// This will allow us to load our skin selection every time the game opens
			skinChoice = data.skinChoice;
			// Loaded after the store check, so this replaces itemBought with the saved value.
			itemBought = data.itemBought;
			// After loading the skin this script will trigger its Swap toggle so any unlocked skins will be on
			swapToggles ();
		} else {
			// If File "Skin" does not exist, then skin will be the default skin.
			skinChoice = 0;
		}
	}

	public void swapToggles ()
	{
		// Skin n from 1 to 13 turns on toggle n − 1 and turns off toggle 13, the default; for
		// example, skinChoice 5 turns on skinToggles[4]. Any other value, including 0, turns on
		// toggle 13.
		switch (skinChoice) {
		case 1:
			skinToggles [0].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 2:
			skinToggles [1].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 3:
			skinToggles [2].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 4:
			skinToggles [3].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 5:
			skinToggles [4].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 6:
			skinToggles [5].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 7:
			skinToggles [6].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 8:
			skinToggles [7].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 9:
			skinToggles [8].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 10:
			skinToggles [9].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 11:
			skinToggles [10].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 12:
			skinToggles [11].isOn = true;
			skinToggles [13].isOn = false;
			break;
		case 13:
			skinToggles [12].isOn = true;
			skinToggles [13].isOn = false;
			break;
		default:
			skinToggles [13].isOn = true;
			break;
		}
	}

	public void checkPurchase ()
	{

		// Reads the static store controller directly, so the store must be initialized before this
		// runs.
		Product product = IAPManager.m_StoreController.products.WithID (IAPManager.ProductUnlockSkins);
		if (product != null && product.hasReceipt) {
			itemBought = true;
		}
		// When the item is not bought and the buy button is already showing, nothing changes, so
		// repeated polling redoes no work.
		if (!itemBought && !buySkinsButton.activeInHierarchy) {

			for (int i = 0; i < skinPage1Obj.Length; i++) {
				skinPage1Obj [i].SetActive (false);
			}
			buySkinsButton.SetActive (true);
			buySkinsImage.SetActive (true);


		} else if (itemBought) {
		
			for (int i = 0; i < skinPage1Obj.Length; i++) {
				skinPage1Obj [i].SetActive (true);
			}
			buySkinsButton.SetActive (false);
			buySkinsImage.SetActive (false);
			// Saves the unlock together with the current skin choice.
			SaveSkin ();
			// Stops Update polling once the unlock is applied.
			this.enabled = false;


		}
	}

	public void skinsUnlocked () 
	{
		// Reaches the UI on the next checkPurchase call, made either by polling or by the store
		// callback.
		itemBought = true;
	}

	public void startChecking (){
	
		// Lets Update poll checkPurchase every frame until it sees the purchase.
		this.enabled = true;
	}

	public void NinjaSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 13;
			SaveSkin ();
		}
	}

	public void DerpSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 12;
			SaveSkin ();
		}
	}

	public void SubmergedSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 11;
			SaveSkin ();
		}
	}

	public void SpiritSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 10;
			SaveSkin ();
		}
	}

	public void SpectralSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 9;
			SaveSkin ();
		}
	}

	public void GreySkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 8;
			SaveSkin ();
		}
	}

	public void WhiteSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 7;
			SaveSkin ();
		}
	}

	public void BlackSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 6;
			SaveSkin ();
		}
	}
				
	public void PurpleSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 5;
			SaveSkin ();
		}
	}

	public void YellowSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 4;
			SaveSkin ();
		}
	}

	public void GreenSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 3;
			SaveSkin ();
		}
	}

	public void BlueSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 2;
			SaveSkin ();
		}
	}

	public void PinkSkinChoice (bool choice){
		if (choice == true) {
			skinChoice = 1;
			SaveSkin ();
		}
	}

	public void DefaultSkin (bool choice){
		if (choice == true) {
			skinChoice = 0;
			SaveSkin ();
		}
	}

	public void SaveSkin (){
		SkinData data = new SkinData ();
		// JsonUtility writes these by field name, so SkinData's fields must keep their names for
		// saves to load.
		data.skinChoice = skinChoice;
		data.itemBought = itemBought;
		File.WriteAllText (Path.Combine (Application.persistentDataPath, "Skin"), JsonUtility.ToJson (data));
	}

}
