// Stand-in for the Unity player's runtime: the frame loop (Awake, Start, Update, coroutines,
// triggers), scene loading with the host's builders, and the host's input. The example host
// drives it; the game's scripts only see it through the UnityEngine stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Monetization;
using UnityEngine.UI;

namespace StandIn
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(string folder, GameObject asset)> resources = new List<(string, GameObject)>();
        static readonly List<UnityEngine.Coroutine> coroutines = new List<UnityEngine.Coroutine>();
        static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        static double time;
        static GameObject clicked;

        internal static string loadedScene;
        internal static int pendingScene = -1;
        internal static bool mouseDown, escapeDown;

        public static TextWriter log = Console.Error;
        public static int screenWidth = 1080, screenHeight = 1920;
        public static bool quit;

        /// <summary>Starts a new run: no scenes, objects, saved data or ads state.</summary>
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            resources.Clear();
            coroutines.Clear();
            contacts.Clear();
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.generator = new System.Random(1);
            Time.timeScale = 1;
            frame = 0;
            time = 0;
            quit = false;
            loadedScene = null;
            pendingScene = -1;
            screenWidth = 1080;
            screenHeight = 1920;
            Monetization.isInitialized = false;
            ShowAdPlacementContent.result = ShowResult.Finished;
            ShowAdPlacementContent.shown.Clear();
            UnityEngine.Advertisements.Advertisement.initialized = false;
            UnityEngine.Advertisements.Advertisement.Banner.shownPlacement = null;
            NativeShare.sharedFile = NativeShare.sharedText = null;
        }

        /// <summary>Adds a scene to the build list; build makes its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static string LoadedScene => loadedScene;

        public static IEnumerable<KeyValuePair<string, object>> SavedData => PlayerPrefs.saved;

        /// <summary>Makes a hierarchy a prefab: it never runs and is never found.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
            }
            return prefab;
        }

        /// <summary>Makes a prefab loadable by Resources.LoadAll from that folder.</summary>
        public static void Resource(string folder, GameObject prefab)
        {
            resources.RemoveAll(r => r.folder == folder && r.asset.name == prefab.name);
            resources.Add((folder, Asset(prefab)));
        }

        /// <summary>A hierarchy, root first, in hierarchy order.</summary>
        public static IEnumerable<Transform> Tree(Transform root) => new[] { root }.Concat(root.children.ToList().SelectMany(Tree));

        public static void Tap()
        {
            EventSystem.current.currentSelectedGameObject = null;
            mouseDown = true;
            Frame();
        }

        /// <summary>A touch on a UI element: it is selected and its button or toggle answers.</summary>
        public static void Click(GameObject target)
        {
            EventSystem.current.currentSelectedGameObject = target;
            mouseDown = true;
            clicked = target;
            Frame();
        }

        public static void Escape()
        {
            escapeDown = true;
            Frame();
        }

        public static void Focus(bool hasFocus)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                Send(b, "OnApplicationPause", !hasFocus);
                Send(b, "OnApplicationFocus", hasFocus);
            }
        }

        /// <summary>One frame of 1/60 s of unscaled time.</summary>
        public static void Frame()
        {
            LoadPending();
            frame++;
            // deltaTime is always 1/60 times timeScale, where Unity measures the real frame time.
            Time.deltaTime = 1f / 60 * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.awoken && b.enabled && Active(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Triggers();
            // Only Update is sent each frame; FixedUpdate, LateUpdate and OnEnable, which Unity
            // also calls, never run here.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.enabled && Active(b))
                {
                    Send(b, "Update");
                }
            }
            if (clicked)
            {
                Button button = clicked.GetComponent<Button>();
                Toggle toggle = clicked.GetComponent<Toggle>();
                if (button && button.interactable)
                {
                    // Only interactable is checked: a disabled Button, or one on an inactive
                    // object, still fires here, where Unity's event system would not reach it.
                    Guard(button.onClick.Invoke);
                }
                else if (toggle && toggle.interactable)
                {
                    Guard(() => toggle.isOn = !toggle.isOn);
                }
            }
            foreach (UnityEngine.Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && c.steppedFrame != frame && time + 1e-5 >= c.resumeAt)
                {
                    Step(c);
                }
            }
            mouseDown = escapeDown = false;
            clicked = null;
            LoadPending();
        }

        /// <summary>The objects of the loaded scene that are alive and active.</summary>
        internal static IEnumerable<GameObject> ActiveObjects => objects.Where(g => g.Alive && g.activeInHierarchy);

        static bool Active(Component c) => c.Alive && c.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() =>
            ActiveObjects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void LoadPending()
        {
            if (pendingScene < 0)
            {
                return;
            }
            int index = pendingScene;
            pendingScene = -1;
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            contacts.Clear();
            loadedScene = scenes[index].name;
            building = true;
            scenes[index].build();
            building = false;
            objects.Where(g => g.transform.parent is null).ToList().ForEach(Awaken);
        }

        /// <summary>Awake for the scripts of a hierarchy that has become active.</summary>
        internal static void Awaken(GameObject root)
        {
            if (building || root.isAsset || !root.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in root.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static UnityEngine.Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new UnityEngine.Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        static void Step(UnityEngine.Coroutine c)
        {
            c.steppedFrame = frame;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            coroutines.Remove(c);
            if (more)
            {
                // Anything yielded other than WaitForSeconds, including another Coroutine, resumes
                // on the next frame, where Unity waits for a yielded coroutine to finish.
                c.resumeAt = time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                coroutines.Add(c);
            }
        }

        internal static void StopInactiveCoroutines() => coroutines.RemoveAll(c => !Active(c.owner));

        static void Triggers()
        {
            var colliders = ActiveObjects.SelectMany(g => g.components.OfType<SphereCollider>()).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping spheres count, with no isTrigger flag or Rigidbody
                    // needed as in Unity; touching at exactly the summed radii counts too, and no
                    // OnTriggerStay is sent.
                    if (Overlap(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            var entered = now.Where(p => !contacts.Contains(p)).ToList();
            var exited = contacts.Where(p => !now.Contains(p) && Active(p.Item1) && Active(p.Item2)).ToList();
            contacts = now;
            foreach (var (a, b) in entered)
            {
                SendAll(a, "OnTriggerEnter", b);
                SendAll(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in exited)
            {
                SendAll(a, "OnTriggerExit", b);
                SendAll(b, "OnTriggerExit", a);
            }
        }

        static bool Overlap(SphereCollider a, SphereCollider b) =>
            Vector3.Distance(a.transform.position, b.transform.position) <= Radius(a) + Radius(b);

        static float Radius(SphereCollider c)
        {
            Vector3 s = c.transform.lossyScale;
            return c.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        static void SendAll(Collider to, string message, Collider other)
        {
            if (Active(to))
            {
                to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, other));
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null)
            {
                // The return value is dropped, so a Start written as an IEnumerator never runs its
                // body here, while Unity starts it as a coroutine.
                Guard(() => method.Invoke(b, args));
            }
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                log.WriteLine("Exception: " + ((e as TargetInvocationException)?.InnerException ?? e));
            }
        }
    }
}
