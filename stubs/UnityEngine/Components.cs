// Stand-in for the engine's built-in components. Each keeps the state that the game's scripts set
// and read back; there is no physics solver, animation, navigation, rendering or audio output.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        /// <summary>The sum of the forces and impulses added so far.</summary>
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    /// <summary>A flat ground at y = 0: a move that would go below it stops on it and is grounded.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool applyRootMotion;

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
        /// <summary>A trigger reads true once set; there is no state machine to consume it.</summary>
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started, by Play or PlayOneShot, in order; each is printed, as there is no audio output.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() { isPlaying = true; Record(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { Record(oneShot); }

        void Record(AudioClip started)
        {
            played.Add(started);
            Debug.Log("sound " + (started ? started.name : "none"));
        }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        /// <summary>The time the system was last simulated to.</summary>
        public float time { get; private set; }

        public void Simulate(float t) { time = t; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Clamped to 0..1, as Unity's is.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Present so that the namespace the menu script imports exists; touches come from the host.</summary>
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Present so that the namespace the menu script imports exists; ads go through AdsManager.</summary>
    public static class Advertisement { }
}
