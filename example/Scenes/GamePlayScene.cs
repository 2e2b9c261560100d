using UnityEngine;

/// <summary>
/// The GamePlay scene: each part builds its own objects; Build runs them in order. Parts keep the
/// objects others wire to in the static fields below.
/// </summary>
public static partial class GamePlayScene
{
    public static void Build()
    {
        BuildLevel();
        BuildPlayer();
        BuildDropsAndScore();
        Wire();
    }

    static partial void BuildLevel();
    static partial void BuildPlayer();
    static partial void BuildDropsAndScore();
    static partial void Wire();
}
