// The host's part: the "Menus" and "Main" scenes, built in code with the game's real scripts, their
// fields and their button and toggle handlers wired as the editor would. Art is left out.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

    /// <summary>
    /// The order English, Chinese, Spanish works as an index. Labels takes its text arrays in this
    /// order and names each label with this suffix, and the language toggles are paired with their
    /// ChangeTo handlers by the same position, so all three must stay in step.
    /// </summary>
    static readonly string[] languages = { "English", "Chinese", "Spanish" };

    /// <summary>
    /// Returns the scene's root, and every object is made under it. The one AudioSource on Managers
    /// is the click sound of both the button controller and the language changer.
    /// </summary>
    public static GameObject Menus() {
        var root = new GameObject("Menus");
        var managers = Make("Managers", root);
        var click = managers.AddComponent<AudioSource>();
        var language = managers.AddComponent<LanguageChanger>();
        var settings = managers.AddComponent<LoadSettings>();
        var skins = managers.AddComponent<Skin_Manager_Script>();
        managers.AddComponent<IAPManager>();
        managers.AddComponent<GooglePlayScript>();
        var buttons = managers.AddComponent<ButtonControllerScript>();
        buttons.click = language.click = click;
        Music(root);
        Trees(root);
        // Labels gives [language][key], so labels[0] holds PlayLabelEnglish and
        // SettingsLabelEnglish, labels[1] the Chinese pair and labels[2] the Spanish pair. Only
        // the English labels start active.
        var labels = Labels(root, new[] { "PlayLabel", "SettingsLabel" }, new[] { "Play", "Settings" }, new[] { "开始", "设置" }, new[] { "Jugar", "Ajustes" });
        language.englishArray = labels[0];
        language.chineseArray = labels[1];
        language.spanishArray = labels[2];

        // These object names are what the `tap NAME` command looks for. GameObject.Find skips
        // objects inside inactive menus, so a button in a hidden menu can only be tapped once that
        // menu is active.
        Button("Play", root, buttons.StartGame);
        Button("HowToPlay", root, buttons.showHowToPlayImage);
        Button("Skins", root, buttons.showSkinSelectMenu);
        Button("Settings", root, buttons.showSettingsMenu);
        Button("Leaderboards", root, buttons.ShowLeaderboards);

        // The close button gets the same handler as the HowToPlay button.
        buttons.howToPlayImage = Make("HowToPlayImage", root, false);
        Button("CloseHowToPlay", buttons.howToPlayImage, buttons.showHowToPlayImage);

        buttons.settingsMenu = Make("SettingsMenu", root, false);
        // These two toggles have no group, so each turns on and off freely; both start off.
        settings.musicToggle = Toggle("MuteMusic", buttons.settingsMenu, null, buttons.MuteMusic);
        settings.muteToggle = Toggle("MuteSound", buttons.settingsMenu, null, buttons.Mute);
        Button("Language", buttons.settingsMenu, buttons.showLanguageMenu);
        Button("CloseSettings", buttons.settingsMenu, buttons.showSettingsMenu);

        buttons.languageMenu = Make("LanguageMenu", root, false);
        var languageGroup = buttons.languageMenu.AddComponent<ToggleGroup>();
        Action<bool>[] changeTo = { language.ChangeToEnglish, language.ChangeToChinese, language.ChangeToSpanish };
        // The three toggles share a ToggleGroup and only English (i == 0) starts on. The group
        // rule then keeps one language selected and refuses to turn the selected one off.
        language.languageToggles = languages.Select((name, i) => Toggle(name, buttons.languageMenu, languageGroup, changeTo[i], i == 0)).ToArray();
        Button("CloseLanguage", buttons.languageMenu, buttons.showLanguageMenu);

        buttons.skinSelectMenu = Make("SkinSelectMenu", root, false);
        var skinGroup = buttons.skinSelectMenu.AddComponent<ToggleGroup>();
        Button("CloseSkins", buttons.skinSelectMenu, buttons.showSkinSelectMenu);
        // Page 0 starts active and page 1 inactive.
        var pages = new[] { Make("SkinPage0", buttons.skinSelectMenu), Make("SkinPage1", buttons.skinSelectMenu, false) };
        buttons.skinMenuArray = pages;
        // Default starts on, so it is the group's selected skin at first. It is appended last,
        // which makes skinToggles 14 long with Default at index 13.
        var defaultSkin = Toggle("Default", pages[0], skinGroup, skins.DefaultSkin, true);
        string[] skinNames = { "Pink", "Blue", "Green", "Yellow", "Purple", "Black", "White", "Grey", "Spectral", "Spirit", "Submerged", "Derp", "Ninja" };
        Action<bool>[] choose = {
            skins.PinkSkinChoice, skins.BlueSkinChoice, skins.GreenSkinChoice, skins.YellowSkinChoice, skins.PurpleSkinChoice,
            skins.BlackSkinChoice, skins.WhiteSkinChoice, skins.GreySkinChoice, skins.SpectralSkinChoice, skins.SpiritSkinChoice,
            skins.SubmergedSkinChoice, skins.DerpSkinChoice, skins.NinjaSkinChoice };
        // Index i picks the page: Pink to Black (i 0 to 5) go on page 0 and White to Ninja (i 6 to
        // 12) on page 1. For i = 6 (White), 6 < 6 is false, so it goes to pages[1].
        skins.skinToggles = skinNames.Select((name, i) => Toggle(name, pages[i < 6 ? 0 : 1], skinGroup, choose[i])).Append(defaultSkin).ToArray();
        // Skipping six and taking seven gives the seven page-1 toggles, White to Ninja, and leaves
        // out Default at index 13.
        skins.skinPage1Obj = skins.skinToggles.Skip(6).Take(7).Select(t => t.gameObject).ToArray();
        Button("NextPage", pages[0], buttons.nextPage);
        // BuySkins and BuySkinsImage both start hidden on page 1.
        skins.buySkinsButton = Button("BuySkins", pages[1], buttons.buySkins).gameObject;
        skins.buySkinsButton.SetActive(false);
        skins.buySkinsImage = Make("BuySkinsImage", pages[1], false);
        Button("PreviousPage", pages[1], buttons.previousPage);
        return root;
    }

    /// <summary>
    /// Builds the game scene under one root. The single AudioSource on GameManager serves as the
    /// click, the game-over sound and all four player sounds, and Fire, ButtonControllerScript and
    /// Player are given references to one another here.
    /// </summary>
    public static GameObject Main() {
        var root = new GameObject("Main");
        var manager = Make("GameManager", root);
        var click = manager.AddComponent<AudioSource>();
        var fire = manager.AddComponent<Fire>();
        var buttons = manager.AddComponent<ButtonControllerScript>();
        var languageLabels = manager.AddComponent<MainSceneLanguageChanger>();
        fire.bcs = buttons;
        buttons.a = fire;
        buttons.click = fire.gameOverSound = click;

        // The player stands at (0, -2).
        var playerObject = Make("Player", root, true, 0, -2);
        playerObject.AddComponent<Animator>();
        var player = playerObject.AddComponent<Player>();
        player.eatSound = player.lickSound = player.gasSound = player.bombSound = click;
        player.a = fire;
        fire.player = player;
        buttons.player = playerObject;
        // One column list places the mouths, the zone triggers and the spawn points, so every lane
        // shares the same x: -2, 0 or 2.
        float[] columns = { -2, 0, 2 };
        // Three 1.5 by 1.5 boxes sit on the player itself, each moved by its column, so with the
        // player at x 0 their centres fall at -2, 0 and 2. They start disabled, and the engine's
        // trigger checks pass over disabled colliders.
        player.eat = columns.Select(x => {
            var mouth = Box(playerObject, 1.5f, 1.5f);
            mouth.offset = new Vector2(x, 0);
            mouth.enabled = false;
            return mouth;
        }).ToArray();
        Action[] eatZone = { player.EatZone1, player.EatZone2, player.EatZone3 };
        // Zone1 to Zone3 call EatZone1 to EatZone3 in column order.
        fire.zoneButtons = eatZone.Select((eat, i) => Button("Zone" + (i + 1), root, eat).gameObject).ToArray();
        // Each lane gets a flat 1.5 by 0.5 trigger at y -3.5, tagged zone1 to zone3, carrying a
        // SlowMoStart that is linked to Fire.
        fire.zoneChild = columns.Select((x, i) => {
            var zone = Make("ZoneTrigger" + (i + 1), root, true, x, -3.5f);
            zone.tag = "zone" + (i + 1);
            Box(zone, 1.5f, 0.5f);
            zone.AddComponent<SlowMoStart>().a = fire;
            return zone;
        }).ToArray();

        // Only the main camera starts enabled; the three zone cameras start off.
        fire.mainCamera = Camera("MainCamera", root, true);
        fire.zone1Camera = Camera("Zone1Camera", root, false);
        fire.zone2Camera = Camera("Zone2Camera", root, false);
        fire.zone3Camera = Camera("Zone3Camera", root, false);

        // Drops holds only the Fruit prefab. The three spawn points stand at y 6 above the
        // columns.
        var spawner = Make("Spawner", root).AddComponent<SpawnThings>();
        spawner.Drops = new[] { Prefab("Fruit") };
        spawner.bomb = Prefab("Bomb");
        spawner.spawnPosition = columns.Select((x, i) => Make("SpawnPoint" + (i + 1), root, true, x, 6).transform).ToArray();
        // The Destroyer box is 12 wide at y -6, so it spans x -6 to 6 and lies under all three
        // columns.
        var destroyer = Make("Destroyer", root, true, 0, -6);
        Box(destroyer, 12, 1);
        destroyer.AddComponent<Destroyer_Script>();
        // ClearBoard is a 12 by 16 box around the origin, covering x -6 to 6 and y -8 to 8. It
        // starts inactive, so it meets nothing until it is shown.
        var clearBoard = Make("ClearBoard", root, false);
        Box(clearBoard, 12, 16);
        clearBoard.AddComponent<ClearBoard>();
        player.clearBoard = buttons.clearBoard = clearBoard;

        player.scoreText = Label("Score", root, "");
        // toTurnOff holds the scrolling trees and the Pause button.
        fire.toTurnOff = new[] { Trees(root), Button("Pause", root, buttons.PauseButton).gameObject };
        buttons.PauseMenu = Make("PauseMenu", root, false);
        // Resume gets the same PauseButton handler as Pause.
        Button("Resume", buttons.PauseMenu, buttons.PauseButton);
        Button("MainMenu", buttons.PauseMenu, buttons.MainMenu);

        // Fire and the button controller share this one game-over menu, which starts hidden.
        var gameOver = Make("GameOverMenu", root, false);
        fire.gameOverMenu = buttons.gameOverMenu = gameOver;
        Label("Message", gameOver, "").gameObject.AddComponent<GameOverMessageScript>();
        fire.highScoreText = Label("HighScore", gameOver, "");
        fire.burnedFruitImage = Make("BurnedFruitImage", gameOver, false);
        fire.bombImage = Make("BombImage", gameOver, false);
        fire.reviveButton = Button("Revive", gameOver, buttons.Revive).gameObject;
        Button("Retry", gameOver, buttons.StartGame);
        Button("MainMenu", gameOver, buttons.MainMenu);
        // Each language has two messages, kept in the same order in all three arrays.
        fire.fruitBurningMessageEnglish = new[] { "The fruit got burned!", "Too slow!" };
        fire.fruitBurningMessageChinese = new[] { "水果烧焦了！", "太慢了！" };
        fire.fruitBurningMessageSpanish = new[] { "¡La fruta se quemó!", "¡Demasiado lento!" };
        player.bombDeathMessage = new[] { "Boom!", "That was a bomb!" };
        player.bombDeathMessageChinese = new[] { "砰！", "那是炸弹！" };
        player.bombDeathMessageSpanish = new[] { "¡Bum!", "¡Era una bomba!" };

        // The Concat order puts the Paused label at index 0 and Game Over at index 1 of every
        // language array.
        var paused = Labels(buttons.PauseMenu, new[] { "Paused" }, new[] { "Paused" }, new[] { "暂停" }, new[] { "Pausa" });
        var over = Labels(gameOver, new[] { "GameOver" }, new[] { "Game Over" }, new[] { "游戏结束" }, new[] { "Fin del Juego" });
        languageLabels.englishArray = paused[0].Concat(over[0]).ToArray();
        languageLabels.chineseArray = paused[1].Concat(over[1]).ToArray();
        languageLabels.spanishArray = paused[2].Concat(over[2]).ToArray();
        Music(root);
        return root;
    }

    /// <summary>
    /// The parent is set first, then the position, then the active flag. x and y are stored as the
    /// object's own position, and nothing here makes them relative to the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true, float x = 0, float y = 0) {
        var made = new GameObject(name);
        made.transform.parent = parent.transform;
        made.transform.position = new Vector3(x, y);
        made.SetActive(active);
        return made;
    }

    /// <summary>Kept out of the scene: only Instantiate brings copies in.</summary>
    static GameObject Prefab(string tag) {
        // The tag equals the name (Fruit or Bomb), and Instantiate carries the tag over to copies.
        // The Rigidbody2D makes copies fall and makes them the body side of a trigger pair.
        var prefab = new GameObject(tag) { tag = tag };
        prefab.AddComponent<Rigidbody2D>();
        Box(prefab, 0.5f, 0.5f);
        return prefab;
    }

    /// <summary>
    /// The offset stays zero, so the box is centred on its owner unless a caller moves it.
    /// </summary>
    static Collider2D Box(GameObject owner, float width, float height) {
        var box = owner.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static Button Button(string name, GameObject parent, Action onClick) {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// isOn is set while the toggle has no group and no listener yet, so no handler runs and the
    /// group rule is not applied to the starting value. The toggle joins its group only afterwards.
    /// </summary>
    static Toggle Toggle(string name, GameObject parent, ToggleGroup group, Action<bool> onValueChanged, bool on = false) {
        var toggle = Make(name, parent).AddComponent<Toggle>();
        toggle.isOn = on;
        toggle.group = group;
        toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true) {
        var label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>One label a key and language, English shown: [language][key].</summary>
    static GameObject[][] Labels(GameObject parent, string[] keys, params string[][] texts) =>
        texts.Select((inLanguage, l) => keys.Select((key, k) => Label(key + languages[l], parent, inLanguage[k], l == 0).gameObject).ToArray()).ToArray();

    static Camera Camera(string name, GameObject parent, bool on) {
        var camera = Make(name, parent).AddComponent<Camera>();
        camera.enabled = on;
        return camera;
    }

    /// <summary>
    /// The MuteMusic script and the AudioSource it controls sit on the same Music object; both
    /// scenes call this.
    /// </summary>
    static void Music(GameObject parent) {
        var music = Make("Music", parent);
        music.AddComponent<MuteMusic>().music = music.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Returns the Trees object so that Main can list it in toTurnOff. The show command prints its
    /// position.
    /// </summary>
    static GameObject Trees(GameObject parent) {
        var trees = Make("Trees", parent).AddComponent<TreeScroller>();
        trees.scrollSpeed = 0.5f;
        trees.tileSizeZ = 4;
        return trees.gameObject;
    }
}
