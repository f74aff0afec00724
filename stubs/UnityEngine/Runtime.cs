// Stand-in for the engine: time, input, console, application, screen, immediate-mode GUI, resources
// and ray casts. The host sets what a device would report; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // Both scaled: a timeScale of 0 stops them.
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<string> heldButtons = new HashSet<string>();
        static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName) && !heldButtons.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !heldKeys.Contains(key); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        // The host presses a button or key for the next frame; it is released when the frame ends.
        // One pressed on consecutive frames is held: GetKey is true on each of them, GetKeyDown and
        // GetButtonDown only on the first.
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        internal static void Release(bool forget = false)
        {
            heldButtons.Clear();
            heldKeys.Clear();
            if (!forget) { heldButtons.UnionWith(buttons); heldKeys.UnionWith(keys); }
            buttons.Clear();
            keys.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName;
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
        internal static void Forget() { quitting = null; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class GUI
    {
        public static GUISkin skin;
        // The boxes of the last OnGUI pass, for the host to read.
        public static readonly List<(Rect rect, string text, string style)> boxes = new List<(Rect, string, string)>();
        public static void Box(Rect position, string text, GUIStyle style) { boxes.Add((position, text, style.name)); }
    }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.ContainsKey(styleName)) styles[styleName] = new GUIStyle { name = styleName };
            return styles[styleName];
        }
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 mousePosition;
    }

    public static class Resources
    {
        // The art is missing: a blank placeholder named by its path.
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    public static class Physics
    {
        // The nearest active object whose renderer bounds the ray crosses; there are no 3D colliders.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject g in Engine.objects)
            {
                Renderer r = g.GetComponent<Renderer>();
                if (!g.active || r is null) continue;
                float distance = Crossing(ray, r.bounds);
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = g.transform;
                }
            }
            return !(hitInfo.transform is null);
        }

        static float Crossing(Ray ray, Bounds b)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] c = { b.center.x, b.center.y, b.center.z }, e = { b.extents.x, b.extents.y, b.extents.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i] - c[i]) > e[i]) return -1;
                    continue;
                }
                float t1 = (c[i] - e[i] - o[i]) / d[i], t2 = (c[i] + e[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }
    }
}
