using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene the way the start does: a fresh world, the registered builders, one load.</summary>
public static class TestKit
{
    public static void Load(string scene)
    {
        EngineHost.Reset();
        Scenes.RegisterAll();
        SceneManager.LoadScene(scene);
    }
}
