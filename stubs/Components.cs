// Stand-in for Unity's built-in components and assets (renderers, lights, particles, audio,
// animator, camera, colliders, meshes, sprites, textures, text assets). They only keep the state
// the game sets; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Mesh : Object { }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    /// <summary>Each renderer has its own material; Instantiate gives the copy its own too.</summary>
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Component
    {
        public bool enabled = true;
        public Color startColor = Color.white;
        public float startWidth = 1;
        public Material sharedMaterial;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Light : Component
    {
        public Color color = Color.white;
        public float range = 10;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        Color startColor = Color.white;
        float simulationSpeed = 1;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public MainModule main => new MainModule(this);

        /// <summary>Writes through to its particle system, as Unity's module does.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Color startColor { get => system.startColor; set => system.startColor = value; }
            public float simulationSpeed { get => system.simulationSpeed; set => system.simulationSpeed = value; }
        }
    }

    /// <summary>Keeps the names of the clips it played, in order.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        bool paused;
        public List<string> clipsPlayed = new List<string>();

        public void Play()
        {
            isPlaying = true;
            paused = false;
            clipsPlayed.Add(clip?.name);
        }

        public void Pause()
        {
            paused |= isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void PlayOneShot(AudioClip oneShot) => clipsPlayed.Add(oneShot?.name);
    }

    /// <summary>Keeps the state it was last told to play.</summary>
    public class Animator : Component
    {
        public string state = "";

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = (float)Player.screenWidth / Player.screenHeight;

        /// <summary>The enabled camera tagged MainCamera in the loaded scene.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        internal float radius = 0.5f;
    }
}
