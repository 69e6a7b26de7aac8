// A plain stand-in for the Unity engine: only the members the scripts call. Frames are simulated at 60 a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    // Equal within 1e-5, as in the engine.
    public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Bounds { public Vector3 size; }

public class Object
{
    internal bool destroyed;
    static bool Gone(Object o) => (object)o == null || o.destroyed;
    // A destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static void Destroy(GameObject obj)
    {
        obj.destroyed = true;
        obj.components.ForEach(c => c.destroyed = true);
        // Destruction is immediate here, unlike Unity, which delays it to the end of the frame.
        GameObject.all.Remove(obj);
        obj.transform.children.ForEach(child => Destroy(child.gameObject));
    }

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject { activeSelf = original.activeSelf };
        copy.transform.localPosition = original.transform.localPosition;
        // The copy's behaviours are not woken here, unlike Unity, which calls Awake on an active
        // clone at once; the frame loop wakes them later.
        foreach (Component component in original.components.Where(c => c is not Transform))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (Transform child in original.transform.children)
            Instantiate(child.gameObject).transform.SetParent(copy.transform, false);
        return copy;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public Transform transform;
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject()
    {
        components.Add(transform = new Transform { gameObject = this });
        all.Add(this);
    }

    /// <summary>
    /// Only the flag changes here; Unity would also run OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (activeInHierarchy && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
        return component;
    }

    public void SendMessage(string methodName, object value)
    {
        // A method that no component has is skipped silently here, unlike Unity, whose default
        // logs an error.
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public Vector3 position
    {
        // Parent rotation and scale are ignored here, unlike Unity.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        Vector3 world = position;
        parent = newParent;
        // The old parent keeps this child in its list here, unlike Unity, which removes it.
        newParent.children.Add(this);
        if (worldPositionStays) position = world;
    }
}

public class MonoBehaviour : Component
{
    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    // Runs to the first yield at once; null resumes next frame, WaitForSeconds after that much game time.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            Engine.routines.Add((this, routine, Time.frameCount, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
    }
}

// The stand-in's own frame loop.
public static class Engine
{
    static HashSet<MonoBehaviour> awoken = new(), started = new();
    internal static List<(MonoBehaviour owner, IEnumerator routine, int frame, float wakeAt)> routines = new();

    internal static void Wake(MonoBehaviour behaviour)
    {
        if (awoken.Add(behaviour)) behaviour.Call("Awake");
    }

    public static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour == null || !behaviour.gameObject.activeInHierarchy) continue;
                Wake(behaviour);
                if (started.Add(behaviour)) behaviour.Call("Start");
                behaviour.Call("Update");
            }
            foreach (var waiting in routines.ToList())
            {
                // A routine whose object is inactive waits here; Unity stops coroutines when their
                // object is deactivated.
                if (waiting.frame == Time.frameCount || Time.time < waiting.wakeAt || !waiting.owner.gameObject.activeInHierarchy) continue;
                routines.Remove(waiting);
                if (waiting.owner != null) waiting.owner.StartCoroutine(waiting.routine);
            }
        }
    }
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Time
{
    public static float deltaTime => 1f / 60;
    public static float time { get; internal set; }
    public static int frameCount { get; internal set; }
}

public class Camera : Component
{
    /// <summary>
    /// Any active camera counts here; Unity takes the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
}

public class SpriteRenderer : Component { public Bounds bounds; }
public class Collision2D { }

/// <summary>
/// Fixed here; Unity gives the real screen height in pixels.
/// </summary>
public static class Screen { public static int height => 1920; }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Log(message);
}

public static class Application
{
    public static bool hasQuit { get; private set; }
    /// <summary>
    /// Only sets the flag the program loop checks; Unity closes the player.
    /// </summary>
    public static void Quit() => hasQuit = true;
}

// Saved to a file in the working folder and read back on the next run.
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, int> ints = File.Exists(file)
        ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new();
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void Save() => File.WriteAllLines(file, ints.Select(pair => pair.Key + "=" + pair.Value));
}

// There is no sign-in service here: Authenticate answers false unless a test's own call sets acceptSignIn.
public static class Social
{
    public static bool acceptSignIn;
    public static object Active;
    public static LocalUser localUser = new();
    public static Dictionary<string, long> scores = new();
    public static Dictionary<string, double> achievements = new();

    public static void ReportScore(long score, string board, Action<bool> callback)
    {
        scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
        callback(true);
    }

    public static void ReportProgress(string achievement, double progress, Action<bool> callback)
    {
        achievements[achievement] = Math.Max(progress, achievements.GetValueOrDefault(achievement));
        callback(true);
    }

    public static void ShowLeaderboardUI() => Debug.Log("Leaderboards: " + string.Join(", ", scores));
    public static void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", achievements));
}

public class LocalUser
{
    public bool authenticated;
    public void Authenticate(Action<bool> callback) => callback(authenticated = Social.acceptSignIn);
}
