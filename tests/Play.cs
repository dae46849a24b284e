// Helpers for the job tests: a new run of the game driven by the host's commands.
using System;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A new device running the game, with the commands already played.</summary>
    public static Host Start(params string[] commands)
    {
        var host = new Host(TextWriter.Null);
        Player.log = TextWriter.Null;
        host.Do(commands);
        return host;
    }

    public static Host Do(this Host host, params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Run(command);
        }
        return host;
    }

    public static T Get<T>(this Host host, string name, int k = 1) => host.Find(name, k, false).GetComponent<T>();

    public static string Text(this Host host, string name, int k = 1) =>
        host.Get<TextMeshProUGUI>(name, k)?.text ?? host.Get<Text>(name, k).text;

    public static bool Shown(this Host host, string name) => host.Find(name, 1, false).activeInHierarchy;

    /// <summary>Runs the action on a device whose system language is Turkish.</summary>
    public static void Turkish(Action action)
    {
        string old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "tr_TR.UTF-8");
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", old);
        }
    }
}
