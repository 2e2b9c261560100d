using UnityEngine;

/// <summary>The whack-a-zombie mini-game scene.</summary>
public static partial class KnockerGameScene
{
    public static void Build()
    {
    }
}
