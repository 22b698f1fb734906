// Starts the game as example/ joins it, as a new program would: statics as they were at first,
// its own save folder, a fixed seed; reads what it logs; plays it from the start's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class Game {
    static readonly List<(FieldInfo field, object value)> fresh = new[] { typeof(Fire), typeof(GameObject) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();

    public static string saves;
    static StringWriter log;

    public static string Log => log.ToString();

    public static void Start() {
        saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Restart();
    }

    public static void Restart() {
        foreach (var (field, value) in fresh) field.SetValue(null, value);
        Environment.SetEnvironmentVariable("GAME_SAVE_PATH", saves);
        UnityEngine.Random.InitState(7);
        Console.SetOut(log = new StringWriter());
        Program.Start();
    }

    public static void Do(params string[] commands) {
        foreach (var command in commands) Program.Command(command);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static T Script<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Runs frames until done, tapping the zone of whatever of the given tags is inside a mouth.</summary>
    public static void Until(Func<bool> done, params string[] eat) {
        for (int frame = 0; frame < 3600 && !done(); frame++) {
            var food = Engine.Objects().FirstOrDefault(o => eat.Contains(o.tag) && o.transform.position.y < -1.2f && o.transform.position.y > -2.8f);
            if (food != null && Find("Zone1") != null) Do("tap Zone" + (Math.Round(food.transform.position.x / 2) + 2));
            else Engine.Frame();
        }
        Assert.True(done());
    }

    public static void UntilGameOver(params string[] eat) {
        Until(() => Find("GameOverMenu") != null, eat);
        Engine.Frame();
    }
}
