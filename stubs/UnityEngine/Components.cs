// Stand-in for the engine: components and assets with plain fields. No rendering, audio or
// collision detection: the host fills what the engine would and delivers collisions itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class Light : Behaviour { public float intensity; }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
        public Material material;
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public AudioClip clip;
        /// <summary>
        /// isPlaying never turns false again here, while in Unity it does once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        // Plays the clip on a new object of its own, which outlives the caller's.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // This object is never destroyed here; Unity destroys it once the clip has played.
            AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
            source.transform.position = position;
            source.clip = clip;
            source.Play();
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;

        /// <summary>
        /// There is no mass and no gravity: force times deltaTime goes straight into velocity, and
        /// Step adds no fall. Unity's bodies fall by default.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }

        // One physics step: drag slows the body, then it moves by its velocity.
        internal void Step(float step)
        {
            velocity = velocity * (1 / (1 + drag * step));
            transform.position = transform.position + (Vector3)(velocity * step);
        }
    }

    public struct ContactPoint2D { public Vector2 normal; }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;
        public GameObject gameObject;
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class StateMachineBehaviour : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Slider : Behaviour { public float value, maxValue = 1; }

    public class Button : Behaviour { public bool interactable = true; }

    public class Image : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
