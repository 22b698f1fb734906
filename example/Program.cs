// The start: does the host's part (both scenes, built in Scenes.cs), loads "Menus", then plays the
// game from the commands `tap NAME`, `wait SECONDS` and `show`, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

    public static void Main() {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start() {
        SceneManager.Register("Menus", Scenes.Menus);
        SceneManager.Register("Main", Scenes.Main);
        SceneManager.LoadScene("Menus");
        Engine.Frame();
    }

    public static void Command(string line) {
        var words = line.Trim().Split(' ', 2);
        switch (words[0]) {
            case "tap": Tap(words.Length > 1 ? words[1] : ""); break;
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    /// <summary>Taps the named object if it is active in the hierarchy, then runs one frame.</summary>
    static void Tap(string name) {
        var target = GameObject.Find(name);
        if (target == null) {
            Console.WriteLine(name + " is missing or hidden");
            return;
        }
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null) toggle.isOn = !toggle.isOn;
        else target.GetComponent<Button>()?.onClick.Invoke();
        Engine.Frame();
    }

    static void Wait(float seconds) {
        for (int i = 0; i < Math.Round(seconds * Application.targetFrameRate); i++) Engine.Frame();
    }

    static void Show() {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: time {1:0.00}, timeScale {2}, volume {3}",
            SceneManager.GetActiveScene().name, Time.time, Time.timeScale, AudioListener.volume));
        foreach (var shown in Engine.Objects()) {
            var parts = shown.GetComponents<Component>()
                .Where(c => c is Text || c is Toggle || c is Camera || c is AudioSource || c is Animator || c is Rigidbody2D)
                .Select(c => c.ToString());
            if (shown.GetComponent<TreeScroller>() != null) parts = parts.Append(shown.transform.position.ToString());
            Console.WriteLine("  " + string.Join(" ", parts.Where(p => p != "").Prepend(shown.name)));
        }
    }
}
