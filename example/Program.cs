using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part of Unity (registers the scenes built in code, loads one, runs the
/// frame loop for a bounded time) and prints what the game logs.
/// Usage: dotnet run --project example -- GamePlay|MainMenu|KnockerGame [seconds]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "GamePlay";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 20f;
        if (Array.IndexOf(Scenes.Names, scene) < 0)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- " + string.Join("|", Scenes.Names) + " [seconds]");
            return 2;
        }

        Scenes.RegisterAll();
        Scenes.Trace();
        SceneManager.LoadScene(scene);
        EngineHost.RunSeconds(seconds);
        Console.WriteLine("[host] ran " + EngineHost.Frame + " frames (" + seconds + " s) of " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
