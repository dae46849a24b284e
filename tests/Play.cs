// Helpers for the job tests: a new run of the game driven by the host's commands.
using System;
using System.Collections.Generic;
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

    /// <summary>Level n in that mode, from the menu, with the countdown over.</summary>
    public static Host Level(int n, string mode = "Free", params string[] commands) =>
        Start(new[] { "pref firstSetUp 1", "pref soundEffects 1", "pref musicSetting 1", "pref TotalDiamond 100", "pref SlowMotionBoostCount 5",
            "pref GameMode " + mode, $"pref Level{mode} {n}", "wait 0.1" }.Concat(commands).Concat(new[] { "click playButton", "wait 4.1" }).ToArray());

    public static GameObject Centre => GameObject.FindGameObjectWithTag("centeralObject");

    public static GameControllerScript Game => Centre.GetComponent<GameControllerScript>();

    /// <summary>The spheres still on their paths.</summary>
    public static GameObject[] Spheres => Game.objectList.ToArray();

    public static Color ColourOf(GameObject g) => g.GetComponent<Renderer>().material.color;

    /// <summary>
    /// Waits, as the player does, until a sphere of the centre's colour has come into the centre
    /// (and when's true of it), then taps; returns that sphere.
    /// </summary>
    public static GameObject TapOnMatch(this Host host, Func<GameObject, bool> when = null)
    {
        var outside = new HashSet<GameObject>();
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            Color colour = ColourOf(Centre);
            foreach (GameObject sphere in Spheres.Where(s => s.activeInHierarchy))
            {
                float distance = Vector3.Distance(sphere.transform.position, Centre.transform.position);
                if (distance > 1.3f)
                {
                    outside.Add(sphere);
                }
                else if (distance < 1 && outside.Contains(sphere) && ColourOf(sphere) == colour && (when == null || when(sphere)))
                {
                    host.Run("tap");
                    return sphere;
                }
            }
            Player.Frame();
        }
        throw new Xunit.Sdk.XunitException("no sphere of the centre's colour came into it");
    }

    /// <summary>Taps while no sphere of the centre's colour is near the centre.</summary>
    public static void TapOnMiss(this Host host)
    {
        while (Spheres.Any(s => Vector3.Distance(s.transform.position, Centre.transform.position) < 1.5f
            && ColourOf(s) == ColourOf(Centre)))
        {
            Player.Frame();
        }
        host.Run("tap");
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
