using UnityEngine;

/// <summary>
/// The MainMenu scene: each part builds its own objects; Build runs them in order. Parts keep the
/// objects others wire to in static fields.
/// </summary>
public static partial class MainMenuScene
{
    public static void Build()
    {
        BuildMeta();
        BuildScreens();
        BuildServices();
    }

    static partial void BuildMeta();
    static partial void BuildScreens();
    static partial void BuildServices();
}
