using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// MainMenu part "services": the analytics tracker the menus report to (it keeps itself across
/// scene loads; a reloaded MainMenu's copy destroys itself).
/// </summary>
public static partial class MainMenuScene
{
    static partial void BuildServices()
    {
        SceneKit.Add<OneTracker>("OneTracker");
    }
}

public static partial class Scenes
{
    /// <summary>The scene loads OneTracker reports as screens.</summary>
    static partial void TraceServices()
    {
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[scene] loaded " + scene.name);
    }
}
