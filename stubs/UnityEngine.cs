// Stand-in for the Unity engine: the members called, a plain frame loop (Engine) and 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) =>
        ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Copies each component shallowly, field by field, and sends Awake to every script even on an
    /// inactive copy. Unity clones the prefab's hierarchy, points references inside it at the copy,
    /// and calls Awake only on active objects.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
        copy.transform = new() { position = position, localScale = original.transform.localScale, rotation = rotation };
        foreach (var c in original.components)
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (var b in copy.components.OfType<MonoBehaviour>()) b.Send("Awake");
        return copy;
    }

    /// <summary>
    /// Takes effect at once, so the object leaves the scene and equals null before the frame ends;
    /// Unity waits until after the current Update loop. A delay is rounded to whole 0.02 s frames.
    /// </summary>
    public static void Destroy(Object obj, float t = 0)
    {
        if (t > 0) { Engine.After(t, () => Destroy(obj)); return; }
        obj.destroyed = true;
        if (obj is GameObject g)
        {
            Engine.scene.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new();
    internal List<Component> components = new();
    internal bool active = true, prefab;

    // A prefab stays out of the scene and takes no part in the frame; its instances do.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        this.prefab = prefab;
        if (!prefab) Engine.scene.Add(this);
    }

    public bool activeSelf => active;
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (!prefab) (c as MonoBehaviour)?.Send("Awake");
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) =>
        Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    internal void Send(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void Invoke(string methodName, float time) =>
        Engine.After(time, () => { if (!destroyed) Send(methodName); });

    public static void print(object message) => Console.WriteLine(message);
}

public class Transform
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
    public Quaternion rotation;
    /// <summary>
    /// Drops z and moves along the world axes, while Unity's Translate keeps z and by default moves
    /// relative to the object's own rotation.
    /// </summary>
    public void Translate(Vector3 translation) => position = (Vector2)position + translation;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new(0, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static Vector2 left => new(-1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => (Vector2)Vector3.Lerp(a, b, t);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
}

public struct Quaternion { }

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s per frame, where Unity reports the measured time of the last frame.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public enum KeyCode { None, R }

// The start sets what is pressed; it holds for one frame.
public static class Input
{
    public static bool touch;
    public static KeyCode key;
    public static bool GetMouseButtonDown(int button) => button == 0 && touch;
    public static bool GetKeyDown(KeyCode k) => k == key;
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

// Kept for the life of the process.
public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    // A force acts over one physics step on a mass of 1.
    public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
}

public class CircleCollider2D : Component
{
    public bool isTrigger;
}

public class Collision2D { }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

public class Canvas : Component { }

public static class Application
{
    public static bool isPlaying = true;
    public static void Quit() { isPlaying = false; Console.WriteLine("quit"); }
    public static void OpenURL(string url) => Console.WriteLine("open " + url);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Social
{
    public static ISocialPlatform Active;
    public static ILocalUser localUser => Active.localUser;
    public static void ReportScore(long score, string board, Action<bool> callback) =>
        Active.ReportScore(score, board, callback);
}

// Unity's part: the frames that the start runs, and the collisions that its physics reports.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    static int frame;
    static readonly List<(int due, Action act)> timers = new();

    internal static void After(float delay, Action act) =>
        timers.Add((frame + (int)Math.Round(delay / Time.deltaTime), act));

    public static void Frame()
    {
        if (SceneManager.pending != null)
        {
            scene.ToList().ForEach(g => Object.Destroy(g));
            timers.Clear();
            var name = SceneManager.pending;
            SceneManager.pending = null;
            SceneManager.builders[name]();
        }
        Behaviours().Where(b => !b.started).ToList().ForEach(b => { b.started = true; b.Send("Start"); });
        foreach (var b in Behaviours().Where(b => b.started)) if (!b.destroyed && b.gameObject.active) b.Send("Update");
        // Gravity and motion run once per frame after every Update, at 9.81 × gravityScale
        // downward, with no contact detection. Unity steps physics in its fixed-time loop before
        // Update and finds contacts itself.
        foreach (var rb in scene.Where(g => g.active).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
        {
            rb.velocity += Vector2.down * (9.81f * rb.gravityScale * Time.deltaTime);
            rb.transform.position = (Vector2)rb.transform.position + rb.velocity * Time.deltaTime;
        }
        frame++;
        foreach (var t in timers.Where(t => t.due <= frame).ToList())
        {
            timers.Remove(t);
            t.act();
        }
        Input.touch = false;
        Input.key = KeyCode.None;
    }

    static List<MonoBehaviour> Behaviours() =>
        scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    // Reported as Unity's physics does: only for a collider that is not a trigger.
    public static void Collide(GameObject go)
    {
        if (go.GetComponent<CircleCollider2D>() is { isTrigger: false })
            go.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send("OnCollisionEnter2D", new Collision2D()));
    }
}
