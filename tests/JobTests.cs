/*
 * Drives the whole game through the Game helpers and checks what a player would see. The test
 * constructor calls Start, which makes a fresh temp save folder, resets every static to its first
 * value, seeds Random with 7, captures console output as Log and opens the Menus scene. Tests send
 * tap and wait commands through Do, and they step frames with Until, which taps the zone under any
 * listed tag in the mouth band. They then assert on scene objects, texts, timeScale, saved files
 * and log lines. Restart keeps the same save folder, so tests use it to check what survives a
 * relaunch.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class JobTests {

    /// <summary>
    /// xUnit builds a new instance for each fact, so every test starts from its own empty save
    /// folder.
    /// </summary>
    public JobTests() => Start();

    [Fact]
    public void OpeningAppliesTheStoreAndPlayGames() {
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        // Log holds console output captured since the last Start or Restart, so these lines must
        // be printed during Program.Start.
        Assert.Contains("OnInitialized: PASS", Log);
        Assert.Contains("Play Games: signed in", Log);
        Do("tap Skins", "tap NextPage");
        Assert.Null(Find("White"));
        Assert.NotNull(Find("BuySkinsImage"));
        // Trees' height is read before and after one second, so the test fails if the trees stay
        // still.
        float trees = Find("Trees").transform.position.y;
        Do("wait 1");
        Assert.NotEqual(trees, Find("Trees").transform.position.y);
    }

    [Fact]
    public void MenuPanelsOpenAndClose() {
        Do("tap HowToPlay", "tap CloseHowToPlay", "tap Skins");
        Assert.Null(Find("HowToPlayImage"));
        Do("tap CloseSkins", "tap Settings", "tap Language");
        Assert.Null(Find("SkinSelectMenu"));
        Assert.NotNull(Find("LanguageMenu"));
        Do("tap CloseLanguage");
        Assert.Null(Find("LanguageMenu"));
        Do("tap CloseSettings");
        Assert.Null(Find("SettingsMenu"));
    }

    [Fact]
    public void LanguageIsSavedAndFollowedInMain() {
        // The folder is a new GUID path, so no language file can exist yet.
        Assert.False(File.Exists(Path.Combine(saves, "Language")));
        Assert.NotNull(Find("PlayLabelEnglish"));
        Do("tap Settings", "tap Language", "tap Spanish");
        Assert.Null(Find("PlayLabelEnglish"));
        // Restart resets the statics but reuses the save folder, so the Spanish label can only
        // come from the saved file.
        Restart();
        Assert.NotNull(Find("PlayLabelSpanish"));
        Do("tap Play");
        Assert.Equal("Puntuación: 0", Text("Score"));
        // With no tags given, Until never taps, so the run ends without eating and the high score
        // stays 0.
        UntilGameOver();
        Assert.Equal("Puntuación Más Alta: 0", Text("HighScore"));
        Assert.Contains(Text("Message"), Script<Fire>("GameManager").fruitBurningMessageSpanish);
        Assert.NotNull(Find("GameOverSpanish"));
    }

    [Fact]
    public void SoundSettingsSurviveARestart() {
        Do("tap Settings", "tap MuteSound", "tap MuteMusic");
        Assert.Equal(0, AudioListener.volume);
        Restart();
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
        Do("tap Settings");
        Assert.True(Script<Toggle>("MuteSound").isOn && Script<Toggle>("MuteMusic").isOn);
        Do("tap Play");
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SkinIsSavedAndWornInMain() {
        Do("tap Skins", "tap Pink", "tap NextPage");
        // Moving to the next page removes page 0 from the scene.
        Assert.Null(Find("SkinPage0"));
        Do("tap PreviousPage");
        Assert.True(File.Exists(Path.Combine(saves, "Skin")));
        Restart();
        Do("tap Skins");
        Assert.True(Script<Toggle>("Pink").isOn);
        Do("tap Play");
        Assert.True(Script<Animator>("Player").GetBool("Pink Skin"));
    }

    [Fact]
    public void PurchaseStaysUnpaidUntilCompletedThenUnlocksForGood() {
        Do("tap Skins", "tap NextPage", "tap BuySkins");
        // Tapping the buy button alone leaves the skins locked; the purchase only counts once the
        // store is told to complete it.
        Assert.Contains("OnPurchaseFailed", Log);
        Assert.Null(Find("White"));
        ((Store)IAPManager.m_StoreController).CompletePurchase(IAPManager.ProductUnlockSkins);
        // The short wait lets frames run so the completed purchase reaches the menu.
        Do("wait 0.1");
        Assert.NotNull(Find("White"));
        Assert.Null(Find("BuySkins"));
        Restart();
        Do("tap Skins", "tap NextPage");
        Assert.NotNull(Find("Ninja"));
        Assert.Null(Find("BuySkins"));
    }

    [Fact]
    public void PlayEatsFruitAndSpeedsUp() {
        Do("tap Play");
        // Until taps Zone round(x/2)+2 for fruit between y -2.8 and -1.2, e.g. x = -2 taps Zone1
        // and x = 2 taps Zone3; after 3600 frames it asserts and fails.
        Until(() => Player.score == 1, "Fruit");
        // The wait gives the score label a frame to update.
        Do("wait 0.02");
        Assert.Equal("Score: 1", Text("Score"));
        Until(() => Time.timeSinceLevelLoad > 10.5f, "Fruit");
        // After 10.5 seconds of level time, the first drop must fall with a gravityScale above
        // 0.2.
        Assert.True(Script<SpawnThings>("Spawner").Drops[0].GetComponent<Rigidbody2D>().gravityScale > 0.2f);
    }

    [Fact]
    public void MouthOpensBrieflyAndIgnoresQuickTaps() {
        // Zone2 is tapped right after Zone1, so only the first mouth may open.
        Do("tap Play", "wait 0.2", "tap Zone1", "tap Zone2");
        var mouths = Script<Player>("Player").eat;
        Assert.True(mouths[0].enabled);
        Assert.False(mouths[1].enabled);
        Do("wait 0.1");
        Assert.False(mouths[0].enabled);
    }

    [Fact]
    public void BurnedFruitSlowsDownThenEndsTheRun() {
        Do("tap Play");
        // No tags are given, so nothing is eaten and a fruit falls until it burns and slows time.
        Until(() => Time.timeScale < 1);
        var burned = Engine.Objects().Where(o => o.tag == "Fruit").OrderBy(o => o.transform.position.y).First();
        // The cast truncates x before the integer division, e.g. x = -1.5 gives -1/2 = 0, so
        // Zone2; this differs from the rounding in Until.
        int zone = (int)burned.transform.position.x / 2 + 2;
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Script<Camera>("Zone" + zone + "Camera").enabled);
        Assert.Null(Find("Zone" + zone));
        Assert.Null(Find("ZoneTrigger1"));
        Do("wait 0.5");
        Assert.Null(Find("GameOverMenu"));
        // The waits total 1.8 seconds; the game over screen must not appear at 0.5 seconds but
        // must appear by 1.8.
        Do("wait 1.3");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("BurnedFruitImage"));
        Assert.Contains(Text("Message"), Script<Fire>("GameManager").fruitBurningMessageEnglish);
    }

    [Fact]
    public void EatingABombEndsTheRunWithAnExplosion() {
        Do("tap Play");
        // Fruit and bombs are both eaten until a bomb is swallowed.
        Until(() => Player.bombDeath, "Fruit", "Bomb");
        Assert.Null(Find("Zone1"));
        Do("wait 0.1");
        // Within 0.1 seconds of a bomb death, every fruit and bomb must be gone.
        Assert.DoesNotContain(Engine.Objects(), o => o.tag == "Fruit" || o.tag == "Bomb");
        Assert.Contains("trigger Bird Poof", Script<Animator>("Player").ToString());
        Do("wait 1.6");
        Assert.Contains("trigger Bird Explosion", Script<Animator>("Player").ToString());
        Assert.NotNull(Find("BombImage"));
        Assert.Contains(Text("Message"), Script<Player>("Player").bombDeathMessage);
    }

    [Fact]
    public void HigherScoreIsSavedReportedAndShownLowerOneChangesNothing() {
        Do("tap Play");
        Until(() => Player.score == 2, "Fruit");
        UntilGameOver();
        // These bytes are saved after a score of 2; the retry then ends at 0, so the file must
        // stay byte-identical.
        var saved = File.ReadAllBytes(Path.Combine(saves, "PlayerData"));
        Do("tap Retry");
        UntilGameOver();
        Assert.Equal("High Score: 2", Text("HighScore"));
        Assert.Equal(saved, File.ReadAllBytes(Path.Combine(saves, "PlayerData")));
        Do("tap MainMenu", "tap Leaderboards");
        Assert.Contains("YOUR_LEADERBOARD_ID: 2", Log);
    }

    [Fact]
    public void SaveOfAnotherTypeIsRefusedAndTheGameGoesOn() {
        // A Settings object is written where the player data belongs, so loading must log the
        // exception and play must still go on.
        using (var stream = File.Create(Path.Combine(saves, "PlayerData"))) new BinaryFormatter().Serialize(stream, new Settings());
        Do("tap Play");
        Assert.Contains("SerializationException in Fire.Start", Log);
        Until(() => Player.score == 1, "Fruit");
    }

    [Fact]
    public void ReviveGoesOnWithTheScoreOncePerRun() {
        Do("tap Play");
        Until(() => Player.score == 1, "Fruit");
        UntilGameOver();
        Do("tap Revive", "wait 0.1");
        Assert.Contains("Ad shown", Log);
        Assert.Null(Find("GameOverMenu"));
        Assert.NotNull(Find("Zone1"));
        Assert.Equal(1, Time.timeScale);
        // The second game over keeps the revived score of 1 and no longer offers Revive.
        UntilGameOver();
        Assert.Equal(1, Player.score);
        Assert.Null(Find("Revive"));
    }

    [Fact]
    public void PauseAndResume() {
        Do("tap Play", "tap Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseMenu"));
        Do("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseMenu"));
    }

    [Fact]
    public void MainMenuGoesBackAndRetryStartsANewRun() {
        Do("tap Play", "tap Pause", "tap MainMenu");
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Do("tap Play");
        Until(() => Player.score == 1, "Fruit");
        UntilGameOver();
        // Retry reloads Main with a zeroed score and time running at normal speed.
        Do("tap Retry");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Equal(1, Time.timeScale);
    }
}
