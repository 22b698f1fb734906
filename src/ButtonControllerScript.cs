/*
 * Handles the game's UI buttons: scene loads, pause, panel toggles, skin pages, sound settings and
 * the rewarded-ad revive. Mute and MuteMusic each rewrite the whole MuteData file from the static
 * LoadSettings values, so both choices persist after either call. Revive hands control to the ad
 * service, whose callback AdResult reverses what Fire.FruitDrop and Fire.GameOver set up: it
 * resets the static game-over flags, restores time and cameras, and runs the ClearBoard coroutine.
 * Update keeps the skin toggles matched to Skin_Manager_Script.skinChoice every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using GooglePlayGames;
using UnityEngine.UI;

public class ButtonControllerScript : MonoBehaviour {

    public GameObject gameOverMenu, settingsMenu, skinSelectMenu, howToPlayImage, 
                      languageMenu, clearBoard, PauseMenu;

	public GameObject[] skinMenuArray;

	public GameObject player;
	public Fire a;
	public AudioSource click;

	private Animator playerAnimator;
	private Button gameButton;
	private int currentPage = 0;
    /// <summary>
    /// Allows one rewarded revive; a finished ad clears it and StartGame sets it again.
    /// </summary>
    private bool canRevive = true;
    /// <summary>
    /// Shared by all four panel toggle methods, so a press on any of them flips the value the next
    /// one sees.
    /// </summary>
    private bool flag = true;

	// Update is called once per frame
	void Update () {
        changeSkinToggles();
    }

    public void StartGame() {
        click.Play();
        // Time.timeScale is global and outlives scene loads, so the 0 left by GameOver or pause
        // must be undone here.
        Time.timeScale = 1;
        Fire.gameOver = false;
        canRevive = true;
        SceneManager.LoadScene("Main");
    }

    public void showHowToPlayImage() {
        click.Play();
        // Both branches do the same thing: show when flag is true, hide when false, then flip.
        // Starting from true, the first press shows the image and the second hides it.
        if(flag == true) {
            howToPlayImage.SetActive(flag);
            flag = !flag;
        }
        else {
            howToPlayImage.SetActive(flag);
            flag = !flag;
        }
    }

    public void showSkinSelectMenu() {
        click.Play();
        if(flag == true) {
            skinSelectMenu.SetActive(flag);
            flag = !flag;
        }
        else {
            skinSelectMenu.SetActive(flag);
            flag = !flag;
        }
    }

    public void showSettingsMenu() {
        click.Play();
        if(flag == true) {
            settingsMenu.SetActive(flag);
            flag = !flag;
        }
        else {
            settingsMenu.SetActive(flag);
            flag = !flag;
        }
    }

    public void showLanguageMenu() {
        click.Play();
        // This panel receives the inverse of flag, so it is hidden when flag is true and shown
        // when flag is false.
        if(flag == false) {
            languageMenu.SetActive(!flag);
            flag = !flag;
        }
        else {
            languageMenu.SetActive(!flag);
            flag = !flag;
        }
    }

    public void MainMenu() {
        click.Play();
        SceneManager.LoadScene("Menus");
    }

    public void Revive() {
        click.Play();
        // Nothing happens when no ad is ready or the revive is used up; the outcome arrives later
        // in AdResult.
        if (Advertisement.IsReady() && canRevive) {
            Advertisement.Show("rewardedVideo", new ShowOptions{ resultCallback = AdResult });
        }
    }

    public bool getCanRevive() {
        return canRevive;
    }

    public void Mute(bool mute) {
        if(mute == true) {
            AudioListener.volume = 0;
        }
        else if(mute == false) {
            AudioListener.volume = 1;
        }
        // Both fields are written because File.Create replaces the old file; the other setting
        // comes from the static LoadSettings copy.
        LoadSettings.mute = mute;
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, "MuteData"));
        Settings data = new Settings();
        data.mute = mute;
        data.muteMusic = LoadSettings.muteMusic;
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public void MuteMusic(bool muted) {
        if(muted == true) {
            LoadSettings.muteMusic = true;
        }
        else if(muted == false) {
            LoadSettings.muteMusic = false;
        }
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, "MuteData"));
        Settings data = new Settings();
        data.muteMusic = LoadSettings.muteMusic;
        data.mute = LoadSettings.mute;
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public void buySkins() {
        click.Play();
        IAPManager.Instance.BuySkins();
        Skin_Manager_Script.instance.startChecking();
    }

    public void AdResult(ShowResult result) {
        // Only a finished ad revives; skipped or failed results match no case, so canRevive stays
        // true.
        switch(result) {
            case ShowResult.Finished:
            a.mainCamera.enabled = true;
            a.zone1Camera.enabled = false;
            a.zone2Camera.enabled = false;
            a.zone3Camera.enabled = false;
            a.burnedFruitImage.SetActive(false);
            a.turnOnOffBackground(true);
            a.bombImage.SetActive(false);
            // The coroutine runs only to its first scaled wait now, and that wait advances once
            // Time.timeScale is set back to 1 below.
            StartCoroutine ("ClearBoard");
            Fire.gameOver = false;
            Fire.burnedFruit = false;
            Player.bombDeath = false;
            GameOverMessageScript.message = null;
            Time.timeScale = 1;
            playerAnimator = player.GetComponent<Animator>();
            playerAnimator.SetBool("Revive", true);
            canRevive = false;
            break;
        }
    }

    private IEnumerator ClearBoard() {
        Debug.Log("The board has been Cleared.");
        // The board object is shown for 0.02 scaled seconds, then hidden together with the
        // game-over menu; zones return after a second short wait.
        clearBoard.SetActive(true);
        yield return new WaitForSeconds (0.02f);
        clearBoard.SetActive(false);
        gameOverMenu.SetActive(false);
        yield return new WaitForSeconds (0.02f);
        a.EnableZones();
    }

    public void PauseButton() {
        click.Play();
        // The comparisons are exact, so during the 0.3 slow motion from Fire.FruitDrop neither
        // branch matches and the button does nothing.
        if(Time.timeScale == 1) {
            Time.timeScale = 0;
            PauseMenu.SetActive(true);
        }
        else if(Time.timeScale == 0) {
            Time.timeScale = 1;
            PauseMenu.SetActive(false);   
        }
    }

    public void nextPage() {
        changePage(true);
    }

    public void previousPage() {
        changePage(false);
    }

    /// <summary>
    /// After the step, currentPage must still lie between 0 and skinMenuArray.Length - 1; otherwise
    /// the array index throws IndexOutOfRangeException.
    /// </summary>
    public void changePage(bool next) {
        click.Play();
        if(next == true) {
            skinMenuArray[currentPage].SetActive(false);
            currentPage++;
            skinMenuArray[currentPage].SetActive(true);
        }
        else {
            skinMenuArray[currentPage].SetActive(false);
            currentPage--;
            skinMenuArray[currentPage].SetActive(true);
        }
    }

    public void changeSkinToggles() {
        // Choice k selects toggle k - 1, so choice 3 turns index 2 on and all others off. Choice 0
        // means toggle 13: the loop then only sets that toggle, and the others are left untouched.
        // At least 14 toggles are required.
        for(int i = 0; i < Skin_Manager_Script.instance.skinToggles.Length; i++) {
            if(Skin_Manager_Script.skinChoice == 0) {
                Skin_Manager_Script.instance.skinToggles[13].isOn = true; 
            }
            else if(Skin_Manager_Script.skinChoice == i + 1) {
                Skin_Manager_Script.instance.skinToggles[i].isOn = true;
            }
            else {
                Skin_Manager_Script.instance.skinToggles[i].isOn = false;
            }
        }
    }
        
    public void ShowLeaderboards() {
            click.Play();
            GooglePlayScript.ShowLeaderboardsUI();
        }
    }
