// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes are built in code by the
// host and registered by name; a load swaps them in at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

public struct Scene {
    public string name;
}

public static class SceneManager {
    static readonly Dictionary<string, Func<GameObject>> scenes = new();
    static string pending;
    static Scene active;

    /// <summary>The host's part: build returns the scene's root object.</summary>
    public static void Register(string sceneName, Func<GameObject> build) => scenes[sceneName] = build;

    public static void LoadScene(string sceneName) => pending = sceneName;

    public static Scene GetActiveScene() => active;

    internal static void LoadPending() {
        if (pending == null) return;
        active = new Scene { name = pending };
        pending = null;
        Time.timeSinceLevelLoad = 0;
        Engine.Load(scenes[active.name]());
    }
}
}
