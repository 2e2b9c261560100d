using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part of Unity (registers the scenes built in code, loads one, runs the
/// frame loop for a bounded time) and prints what the game logs.
/// Usage: dotnet run --project example -- GamePlay|MainMenu|KnockerGame|AdsTest [seconds] [action ...]
/// Actions go to the host API in order before the remaining time runs: click:ObjectName,
/// tap:x,y (screen pixels), pref:KEY=number (saved by an earlier play; set before the scene loads), key:KeyName (one frame, e.g. key:Escape for the device's back button), wait:seconds.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "GamePlay";
        float seconds = args.Length > 1 ? Number(args[1]) : 20f;
        if (Array.IndexOf(Scenes.Names, scene) < 0)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- " + string.Join("|", Scenes.Names) + " [seconds]");
            return 2;
        }

        Scenes.RegisterAll();
        Scenes.Trace();
        foreach (string arg in args)
        {
            if (arg.StartsWith("pref:")) PlayerPrefs.SetInt(arg.Substring(5).Split('=')[0], int.Parse(arg.Split('=')[1]));
        }
        SceneManager.LoadScene(scene);
        float waited = 0f;
        for (int i = 2; i < args.Length; i++)
        {
            string[] action = args[i].Split(':', 2);
            string[] numbers = action[1].Split(',');
            Console.WriteLine("[host] " + args[i]);
            if (action[0] == "click") EngineHost.Click(GameObject.Find(action[1]));
            else if (action[0] == "key") EngineHost.PressKey(Enum.Parse<KeyCode>(action[1]));
            else if (action[0] == "tap") EngineHost.Tap(new Vector2(Number(numbers[0]), Number(numbers[1])));
            else if (action[0] == "wait") { EngineHost.RunSeconds(Number(numbers[0])); waited += Number(numbers[0]); }
        }
        EngineHost.RunSeconds(Mathf.Max(0f, seconds - waited));
        Console.WriteLine("[host] ran " + EngineHost.Frame + " frames (" + seconds + " s) of " + SceneManager.GetActiveScene().name);
        return 0;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
