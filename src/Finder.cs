using UnityEngine;

/// <summary>
/// Finds the scene's player objects on first use and keeps them until they are destroyed; after a
/// scene load the next read finds the new ones.
/// </summary>
public class Finder
{
    private static Finder instance;

    public static Finder Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Finder();
            }
            return instance;
        }
    }

    private PlayerController cachedPlayerController;
    private GamePlayerManager cachedGamePlayerManager;

    /// <summary>
    /// Null when the scene has no PlayerController.
    /// </summary>
    public PlayerController playerController
    {
        get
        {
            if (cachedPlayerController == null)
            {
                cachedPlayerController = Object.FindObjectOfType<PlayerController>();
            }
            return cachedPlayerController;
        }
    }

    public GamePlayerManager gamePlayerManager
    {
        get
        {
            if (cachedGamePlayerManager == null)
            {
                cachedGamePlayerManager = Object.FindObjectOfType<GamePlayerManager>();
            }
            return cachedGamePlayerManager;
        }
    }
}
