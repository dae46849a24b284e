// The host's part of the game, the part Unity would play: it registers the scenes, loads "Menu",
// runs frames of 1/60 s and takes the player's actions as commands, one a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands: the constructor registers the Menu scene and one scene per
/// row of the level table with Player and loads Menu. Run then splits each line into words and
/// turns the first word into a Player call, a frame wait, a saved-preference change or a printout.
/// Wait advances whole frames, Find walks the active scene's roots in Player.Tree order, and Look
/// prints one line per object to the same output writer, recursing into children.
/// </summary>
public class Host
{
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        Player.Reset();
        Player.AddScene("Menu", MenuScene.Build);
        for (int level = 1; level <= LevelScene.levels.Length; level++)
        {
            // A copy per pass: the lambdas run later, and capturing level itself would see 11
            // after the loop, so every scene would call Build(11), past the ten rows.
            int n = level;
            Player.AddScene(n.ToString(), () => LevelScene.Build(n));
        }
        SceneManager.LoadScene("Menu");
    }

    public static void Main(string[] args)
    {
        // Invariant culture keeps numbers written and read with a dot, whatever the machine's
        // settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host(Console.Out);
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        // Reading stops at the end of input or as soon as Run reports that the game has quit.
        while ((line = input.ReadLine()) != null && host.Run(line))
        {
        }
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        // Text after # is dropped and runs of spaces collapse: "wait 1.5  # start" gives ["wait",
        // "1.5"], and a blank or comment-only line gives no words, so FirstOrDefault is null and
        // nothing happens.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Player.Tap();
                break;
            case "click":
                // An optional count picks among active objects of that name: "click resumeButton
                // 2" clicks the second; without it, the first.
                GameObject target = Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                if (target == null)
                {
                    output.WriteLine("no active " + words[1]);
                }
                else
                {
                    Player.Click(target);
                }
                break;
            // Only "key escape" is matched; any other key falls to the unknown-command case.
            case "key" when words.Length > 1 && words[1] == "escape":
                Player.Escape();
                break;
            case "focus":
                Player.Focus(words[1] == "on");
                break;
            case "screen":
                Player.screenWidth = int.Parse(words[1]);
                Player.screenHeight = int.Parse(words[2]);
                break;
            case "pref":
                // The value keeps all remaining words joined by single spaces: "pref name 12"
                // saves an int, "pref name two words" a string.
                string value = string.Join(" ", words.Skip(2));
                if (int.TryParse(value, out int number))
                {
                    PlayerPrefs.SetInt(words[1], number);
                }
                else
                {
                    PlayerPrefs.SetString(words[1], value);
                }
                break;
            case "prefs":
                foreach (var pair in Player.SavedData)
                {
                    output.WriteLine(pair.Key + " = " + pair.Value);
                }
                break;
            case "look":
                // With a name, only that object's branch is printed, found even when inactive;
                // with none, every root is printed. A name that matches nothing prints just the
                // scene line.
                var roots = words.Length > 1 ? new[] { Find(words[1], 1, false) } : SceneManager.GetActiveScene().GetRootGameObjects();
                output.WriteLine("scene " + Player.LoadedScene);
                foreach (GameObject root in roots.Where(r => r != null))
                {
                    Look(root.transform);
                }
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        return !Player.quit;
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds times 60, rounded: 0.5 gives 30 frames, 1 gives 60; the loop
        // also stops when the game quits mid-wait.
        for (int i = 0; i < Math.Round(seconds * 60) && !Player.quit; i++)
        {
            Player.Frame();
        }
    }

    /// <summary>The k-th object of that name in the loaded scene, in hierarchy order.</summary>
    public GameObject Find(string name, int k = 1, bool activeOnly = true) =>
        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => Player.Tree(r.transform))
            .Select(t => t.gameObject).Where(g => g.name == name && (!activeOnly || g.activeInHierarchy)).Skip(k - 1).FirstOrDefault();

    void Look(Transform t)
    {
        var parts = new List<string> { PathOf(t) };
        GameObject g = t.gameObject;
        // activeSelf marks only objects switched off themselves; a child of a hidden panel shows
        // no inactive flag of its own.
        if (!g.activeSelf)
        {
            parts.Add("inactive");
        }
        parts.Add("pos=" + t.position);
        if (g.GetComponent<Camera>() is Camera camera)
        {
            parts.Add($"rot={t.rotation} fov={camera.fieldOfView}");
        }
        if (g.GetComponent<Renderer>() is Renderer renderer)
        {
            parts.Add("color=" + renderer.material.color);
        }
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
        {
            parts.Add($"sprite={sprite.sprite?.name} color={sprite.color}");
        }
        if (g.GetComponent<MeshFilter>() is MeshFilter mesh)
        {
            parts.Add("mesh=" + mesh.mesh?.name);
        }
        if (g.GetComponent<TrailRenderer>() is TrailRenderer trail && trail.sharedMaterial != null)
        {
            parts.Add("trail=" + trail.sharedMaterial.name);
        }
        if (g.GetComponent<Text>() is Text text)
        {
            parts.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
        }
        if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp)
        {
            parts.Add("text=\"" + tmp.text.Replace("\n", "\\n") + "\"");
        }
        if (g.GetComponent<Image>() is Image image)
        {
            parts.Add($"fill={image.fillAmount} color={image.color}" + (image.enabled ? "" : " hidden"));
        }
        if (g.GetComponent<RawImage>() is RawImage raw)
        {
            parts.Add("color=" + raw.color + (raw.enabled ? "" : " hidden"));
        }
        if (g.GetComponent<Slider>() is Slider slider)
        {
            parts.Add($"value={slider.value:0.##}/{slider.maxValue}");
        }
        if (g.GetComponent<Toggle>() is Toggle toggle)
        {
            parts.Add(toggle.isOn ? "on" : "off");
        }
        // Buttons, toggles and sliders are Selectables, so any of them that is switched off shows
        // not interactable.
        if (g.GetComponent<Selectable>() is Selectable selectable && !selectable.interactable)
        {
            parts.Add("not interactable");
        }
        if (g.GetComponent<Animator>() is Animator animator && animator.state != "")
        {
            parts.Add("animation=" + animator.state);
        }
        if (g.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying)
        {
            parts.Add("particles playing");
        }
        if (g.GetComponent<AudioSource>() is AudioSource audio)
        {
            parts.Add((audio.isPlaying ? "audio playing" : "audio stopped") + " clips=[" + string.Join(",", audio.clipsPlayed) + "]");
        }
        output.WriteLine(string.Join(" ", parts));
        // Children follow their parent, depth first, so the printout reads in hierarchy order.
        foreach (Transform child in t)
        {
            Look(child);
        }
    }

    /// <summary>
    /// Builds the full path from the root, as in Canvas/PausePanel/resumeButton.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
