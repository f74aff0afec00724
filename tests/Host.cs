using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: a fresh engine and save folder, frames, and the clicks an engine delivers.
/// </summary>
public static class Host
{
    /// <summary>
    /// A fresh engine with no scene, saving into a new folder.
    /// </summary>
    public static void Fresh()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid())).FullName;
    }

    /// <summary>
    /// A fresh save folder, then the build's scene of that name, started.
    /// </summary>
    public static void Open(string scene)
    {
        Fresh();
        Scenes.Open(scene);
    }

    public static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(seconds);
    }

    /// <summary>
    /// A new object holding a T, as the tests' own scenes need.
    /// </summary>
    public static T Make<T>(string name = "Thing") where T : Component, new() { return Scenes.Part<T>(name); }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// A mouse click at the centre of the box that the last OnGUI pass drew with this text (and style), then one frame.
    /// </summary>
    public static void Click(string text, string style = null)
    {
        Rect r = GUI.boxes.First(b => b.text == text && (style == null || b.style == style)).rect;
        Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(r.x + r.width / 2, r.y + r.height / 2) };
        Engine.Frame();
    }

    /// <summary>
    /// One finger on the screen, in this phase, from the next frame on.
    /// </summary>
    public static void Touch(TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
    }

    public static Collision2D Hit(GameObject other, float speed, Vector2 normal)
    {
        return new Collision2D { gameObject = other, relativeVelocity = new Vector2(speed, 0), contacts = new[] { new ContactPoint2D { normal = normal } } };
    }
}
