/*
 * Declares logging entry points with console-like signatures whose bodies are empty, so every call
 * returns without output.
 */
using UnityEngine;

public class DebugColor
{
    public static void Log(object message, Color color)
    {
    }
}

public class TalvoNia
{

    public static void Log(object message)
    {
    }

    public static void LogError(string message, params object[] args)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogFormat(string format, params object[] args)
    {
    }
}
