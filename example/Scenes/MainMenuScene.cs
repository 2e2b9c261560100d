using UnityEngine;

/// <summary>The MainMenu scene.</summary>
public static partial class MainMenuScene
{
    public static void Build()
    {
    }
}
