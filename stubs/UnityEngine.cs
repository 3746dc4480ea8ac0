// A stand-in for the Unity engine: only the members that src/ calls, and a frame loop (Engine.Frame).
#pragma warning disable CS0660, CS0661
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.UI {
public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {
public struct Scene { public int buildIndex; public string name; }

public static class SceneManager {
    public static List<(string name, Action lay)> build = new();
    internal static int current, next = -1;
    public static Scene GetActiveScene() => new Scene { buildIndex = current, name = build[current].name };
    public static void LoadScene(int index) => next = index;
    public static void LoadScene(string name) { int i = build.FindIndex(s => s.name == name); if (i >= 0) next = i; }
}
}

namespace UnityEngine {
public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => default;
}

public struct Quaternion { public static Quaternion identity => default; }
public enum KeyCode { Escape }

public class Object {
    internal GameObject Go => this as GameObject ?? ((Component)this).gameObject;

    // A destroyed object, or a component of one, equals null.
    public static bool operator ==(Object a, Object b) => Engine.objects.Contains(a?.Go) ? ReferenceEquals(a, b) : !Engine.objects.Contains(b?.Go);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj, float t = 0) => obj.Go.dieAt = Engine.time + t;

    /// <summary>
    /// Unlike Unity, which keeps the original's active state and applies the rotation, this stub
    /// always returns an active clone and ignores rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation) {
        var clone = new GameObject();
        clone.transform.position = position;
        foreach (var c in original.components) clone.Add((Component)c.MemberwiseClone());
        return clone;
    }
}

public class Transform { public Vector2 position; }

public class GameObject : Object {
    internal List<Component> components = new();
    internal float dieAt = float.MaxValue;
    public Transform transform = new();
    public bool activeSelf = true;
    public GameObject() => Engine.objects.Add(this);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component c) { c.gameObject = this; components.Add(c); Engine.Send(c, "Awake"); return c; }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }
public class Collider2D : Component { public Vector2 size, offset; public bool isTrigger; }

public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float gravityScale = 1;
    public void AddForce(Vector2 force) { velocity.x += force.x * Time.deltaTime; velocity.y += force.y * Time.deltaTime; }
}

// Orthographic, of size 5: the screen is 10 units high.
public class Camera : Component {
    public static Camera main;
    public Vector2 WorldToScreenPoint(Vector2 p) => new Vector2(p.x, (p.y - transform.position.y + 5) * Screen.height / 10);
}

public static class Screen { public static int height = 600; }
public static class Time { public static float deltaTime => .02f; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public static class Application { public static bool quit; public static void Quit() => quit = true; }

public static class Input {
    internal static string key;
    /// <summary>
    /// Here GetKeyUp is true in the frame the key is given, the same frame GetKey sees it; in Unity
    /// it is true only in the frame of release.
    /// </summary>
    public static bool GetKeyUp(string name) => key == name;
    public static bool GetKey(KeyCode code) => key == code.ToString().ToLower();
}

public static class Engine {
    public static List<GameObject> objects = new();
    internal static float time;
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static HashSet<Component> started = new();

    public static void Frame(string key = null) {
        Input.key = key;
        var live = objects.Where(o => o.activeSelf).ToList();
        foreach (var c in live.SelectMany(o => o.components).ToList()) {
            if (started.Add(c)) Send(c, "Start");
            Send(c, "Update");
        }
        foreach (var b in live.SelectMany(o => o.components.OfType<Rigidbody2D>())) {
            b.velocity.y -= 9.81f * b.gravityScale * Time.deltaTime;
            b.transform.position.x += b.velocity.x * Time.deltaTime;
            b.transform.position.y += b.velocity.y * Time.deltaTime;
        }
        var boxes = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var a in boxes)
            foreach (var b in boxes.Where(b => !ReferenceEquals(a.gameObject, b.gameObject) && Overlap(a, b, v => v.x) && Overlap(a, b, v => v.y))) {
                if (!touching.Contains((a, b)))
                    foreach (var c in a.gameObject.components) Send(c, a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", b);
                now.Add((a, b));
            }
        touching = now;
        time += Time.deltaTime;
        objects.RemoveAll(o => o.dieAt <= time);
        if (SceneManager.next < 0) return;
        objects.Clear();
        SceneManager.build[SceneManager.current = SceneManager.next].lay();
        SceneManager.next = -1;
    }

    static bool Overlap(Collider2D a, Collider2D b, Func<Vector2, float> axis) =>
        MathF.Abs(axis(a.transform.position) + axis(a.offset) - axis(b.transform.position) - axis(b.offset)) < (axis(a.size) + axis(b.size)) / 2;

    public static void Send(Component c, string message, object other = null) {
        var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, m.GetParameters().Length > 0 ? new[] { other } : null);
    }
}
}
