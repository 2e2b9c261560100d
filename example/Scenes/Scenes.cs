using System;
using UnityEngine;

/// <summary>
/// The scenes as code: each builder creates the objects and references a scene file would hold
/// (blank placeholder sprites and clips). SceneManager.LoadScene(name) runs the registered builder.
/// </summary>
public static partial class Scenes
{
    public static readonly string[] Names = { "GamePlay", "MainMenu", "KnockerGame", "AdsTest" };

    public static void RegisterAll()
    {
        EngineHost.RegisterScene("GamePlay", GamePlayScene.Build);
        EngineHost.RegisterScene("MainMenu", MainMenuScene.Build);
        EngineHost.RegisterScene("KnockerGame", KnockerGameScene.Build);
        EngineHost.RegisterScene("AdsTest", AdsTestScene.Build);
    }

    /// <summary>Prints the game's events as they are raised (the host's console, not a game feature).</summary>
    public static void Trace()
    {
        TraceLevel();
        TracePlayer();
        TraceDrops();
        TraceMeta();
        TraceScreens();
        TraceKnocker();
        TraceServices();
    }

    // Each scene part adds the events it prints, in its own file.
    static partial void TraceLevel();
    static partial void TracePlayer();
    static partial void TraceDrops();
    static partial void TraceMeta();
    static partial void TraceScreens();
    static partial void TraceKnocker();
    static partial void TraceServices();

    public static void Watch<T>(Func<T, string> describe) where T : IEventParameterBase
    {
        EventManager.Instance.AddListener<T>(e => Console.WriteLine("[event] " + typeof(T).Name + ": " + describe(e)));
    }
}
