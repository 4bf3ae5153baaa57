using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the player as the tests' user: boot a scene with given prefs, run commands, find scripts.
public static class TestHost
{
    static readonly string PrefsFile = Path.GetTempFileName();

    // Boots the scene; the prefs lines ("key=type:value") are the prefs file the game loads and saves to.
    public static string Boot(string scene, params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs);
        return Capture(() => GamePlayer.Boot(scene, PrefsFile));
    }

    public static string Run(params string[] commands)
    {
        return Capture(() => {
            foreach (string command in commands) {
                GamePlayer.Execute(command);
            }
        });
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
