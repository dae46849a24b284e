// Stand-in for Unity's services (Time, Input, Application, Screen, Debug, Resources, PlayerPrefs,
// Gizmos, SceneManager): the host (StandIn.Player) feeds them; the game's scripts read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// Only button 0 reports a press here, read from Player.mouseDown; Unity's Input also
        /// reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Player.mouseDown;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Player.escapeDown;
    }

    public enum SystemLanguage { English, Turkish }

    public static class Application
    {
        /// <summary>Turkish for a tr locale of the system (LANG), English otherwise.</summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("tr") ? SystemLanguage.Turkish : SystemLanguage.English;

        public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "colour-game-cache")).FullName;

        public static void Quit() => Player.quit = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static bool fullScreen;
    }

    public static class Debug
    {
        public static void Log(object message) => Player.log.WriteLine(message);
        public static void LogWarning(object message) => Player.log.WriteLine("Warning: " + message);
        public static void LogError(object message) => Player.log.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>The host's prefabs in that folder, by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            Player.resources.Where(r => r.folder == path).Select(r => r.asset).OfType<T>().OrderBy(a => a.name, StringComparer.Ordinal).ToArray();
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => saved.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key) => saved.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    /// <summary>A built player draws no gizmos.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>
        /// Returns every live root object the host holds, whatever this scene's name is; Unity
        /// returns only the roots of that scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Player.objects.Where(g => g.Alive && g.transform.parent is null).ToArray();
    }

    /// <summary>Loads at the end of the frame; the build list is the host's.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Player.scenes.Count;

        public static Scene GetActiveScene() => new Scene { name = Player.loadedScene };

        public static void LoadScene(string sceneName) => LoadScene(Player.scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);

        static void LoadScene(int index, string asked)
        {
            if (index < 0 || index >= Player.scenes.Count)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Player.pendingScene = index;
        }
    }
}
