// Stand-in for the Unity engine (UnityEngine; its UI is in UnityUI.cs): the members Laser.io's scripts call, and
// Engine, the frame loop that Unity's host runs. 2D only: a rotation is an angle about z, colliders are
// circles that send trigger messages, rigidbodies drift, nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool dead;
    public static implicit operator bool(Object o) => !(o is null) && !o.dead;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Only GameObjects can be passed here, because a component fails the cast; Unity instead
    /// removes just that component. As in Unity, removal waits for the end of the frame.
    /// </summary>
    public static void Destroy(Object o) => Engine.dying.Add((GameObject)o);
    public static T[] FindObjectsOfType<T>() where T : class => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

    // A prefab's copy: every reference into the prefab points into the copy, arrays are copied too.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var map = new Dictionary<object, object>();
        GameObject g = Copy(original as GameObject, map);
        foreach (Component c in map.Values.OfType<Component>())
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.All | BindingFlags.DeclaredOnly)) f.SetValue(c, Remap(f.GetValue(c), map));
        g.transform.position = position;
        g.transform.rotation = rotation;
        Engine.Load(g);
        foreach (MonoBehaviour m in g.GetComponentsInChildren<MonoBehaviour>()) if (m.gameObject.activeInHierarchy) Engine.Awake(m);
        return g as T;
    }
    static GameObject Copy(GameObject s, Dictionary<object, object> map)
    {
        var g = (GameObject)s.MemberwiseClone();
        map[s] = g;
        g.comps = s.comps.Select(c => { var n = (Component)c.MemberwiseClone(); n.gameObject = g; return (Component)(map[c] = n); }).ToList();
        g.transform = (Transform)map[s.transform];
        g.transform.kids = s.transform.kids.Select(k => Copy(k.gameObject, map).transform).ToList();
        return g;
    }
    static object Remap(object v, Dictionary<object, object> map)
    {
        if (v is Array a)
        {
            a = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
            return a;
        }
        return v != null && map.TryGetValue(v, out object n) ? n : v;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> comps = new();
    /// <summary>
    /// Every GameObject here gets a RectTransform, where Unity gives a plain Transform to objects
    /// outside UI.
    /// </summary>
    public GameObject(string name) { this.name = name; transform = AddComponent<RectTransform>(); }
    public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// No OnEnable or OnDisable is sent, unlike Unity, and a newly active object is woken only at
    /// the next Frame.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        foreach (FieldInfo f in typeof(T).GetFields()) // Unity's serializer leaves no public string null
            if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
            else if (f.GetValue(c) is string[] s) for (int i = 0; i < s.Length; i++) s[i] = s[i] ?? "";
        comps.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : class => comps.OfType<T>().FirstOrDefault();
    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? (transform.parent ? transform.parent.gameObject.GetComponentInParent<T>() : null);
    public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();
    /// <summary>
    /// Inactive children are included, unlike Unity's default for both GetComponentInChildren and
    /// GetComponentsInChildren, which skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() where T : class => comps.OfType<T>().Concat(transform.kids.SelectMany(k => k.gameObject.GetComponentsInChildren<T>())).ToArray();
    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// An undefined tag gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    Transform p;
    internal List<Transform> kids = new();
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation;
    public Transform parent
    {
        get => p;
        set { Vector3 pos = position; Quaternion rot = rotation; p?.kids.Remove(this); p = value; p?.kids.Add(this); position = pos; rotation = rot; }
    }
    public void SetParent(Transform value) => parent = value;
    public Vector3 position
    {
        // Parent scale is ignored because localScale never enters position, unlike Unity, which
        // scales local offsets by the parents' scale.
        get => p ? p.position + p.rotation * localPosition : localPosition;
        set => localPosition = p ? Quaternion.Euler(0, 0, -p.rotation.angle) * (value - p.position) : value;
    }
    public Quaternion rotation
    {
        get => p ? Quaternion.Euler(0, 0, p.rotation.angle + localRotation.angle) : localRotation;
        set => localRotation = p ? Quaternion.Euler(0, 0, value.angle - p.rotation.angle) : value;
    }
    public void Translate(Vector3 v) => position += rotation * v;
    public void Rotate(float x, float y, float z) => localRotation = Quaternion.Euler(0, 0, localRotation.angle + z);
}
public class RectTransform : Transform { public Vector3 anchoredPosition; }

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
}
public class SpriteRenderer : Behaviour { public Color color = Color.white; }
public class Collider2D : Behaviour { public float radius = 0.5f; }
public class Rigidbody2D : Component
{
    public bool isKinematic;
    public float drag;
    internal Vector3 velocity;
    public void AddForce(Vector2 force) => velocity += new Vector3(force.x, force.y) * 0.02f;
}
public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }
public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; }
public class Camera : Behaviour // orthographic, looking down z
{
    public float orthographicSize = 10, aspect = 1.5f;
    public Vector3 WorldToViewportPoint(Vector3 w)
    {
        Vector3 d = w - transform.position;
        return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
    }
    public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
}
public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) // a critically damped spring
    {
        // Unlike Unity's SmoothDamp, there is no maximum speed and no check against overshooting
        // the target.
        float o = 2 / smoothTime, x = o * Time.deltaTime, e = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = current - target, temp = (velocity + change * o) * Time.deltaTime;
        velocity = (velocity - temp * o) * e;
        return target + (change + temp) * e;
    }
}
public struct Quaternion
{
    internal float angle;
    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public static Quaternion AngleAxis(float angle, Vector3 axis) => Euler(0, 0, angle * axis.z);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Euler(0, 0, a.angle + (((b.angle - a.angle) % 360 + 540) % 360 - 180) * Math.Clamp(t, 0, 1));
    public Vector3 eulerAngles => new Vector3(0, 0, (angle % 360 + 360) % 360);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        float c = (float)Math.Cos(q.angle * Math.PI / 180), s = (float)Math.Sin(q.angle * Math.PI / 180);
        return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
}
public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1);
    public static Color black => new Color(0, 0, 0);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color blue => new Color(0, 0, 1);
    public static Color yellow => new Color(1, 0.92f, 0.016f);
}
public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Min(float a, float b) => Math.Min(a, b);
}
public static class Random
{
    /// <summary>
    /// Fixed seed 1, so runs repeat exactly; Unity seeds its generator differently at each start.
    /// </summary>
    static System.Random r = new System.Random(1);
    public static void InitState(int seed) => r = new System.Random(seed);
    public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
    public static int Range(int min, int max) => r.Next(min, max);
}
public static class Time { public static float deltaTime, time; }
public static class Input
{
    public static Dictionary<string, float> axes = new(); // what the host reads off the keys
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
}
public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new();
    /// <summary>
    /// Values live in memory only, unlike Unity, which keeps them on disk between runs; a missing
    /// key gives 0 as in Unity.
    /// </summary>
    public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void DeleteAll() => ints.Clear();
}
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

// The host's part: the scene, the frame loop, messages sent by name, coroutines, triggers and Destroy.
public static class Engine
{
    internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static List<GameObject> scene = new(), dying = new();
    internal static List<Action> next = new(); // run at the start of the next frame
    static List<(MonoBehaviour m, IEnumerator e, float t)> routines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static Dictionary<(Type, string), MethodInfo> methods = new();

    public static void Reset() { scene.Clear(); dying.Clear(); next.Clear(); routines.Clear(); touching.Clear(); Time.time = 0; }
    public static void Load(GameObject g) { scene.Add(g); foreach (Transform k in g.transform.kids) Load(k.gameObject); }

    public static void Frame(float deltaTime = 0.02f)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        List<Action> now = next.ToList();
        next.Clear();
        now.ForEach(a => a());
        List<GameObject> objs = scene.Where(g => g.activeInHierarchy).ToList();
        List<MonoBehaviour> ms = objs.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
        ms.ForEach(Awake);
        foreach (MonoBehaviour m in ms) if (m.enabled && !m.started && m) { m.started = true; Send(m, "Start"); }
        // FixedUpdate runs exactly once per Frame whatever deltaTime is, unlike Unity, which runs
        // it zero or more times at a fixed step.
        foreach (MonoBehaviour m in ms) if (m.enabled && m) Send(m, "FixedUpdate");
        foreach (Rigidbody2D r in objs.SelectMany(g => g.comps.OfType<Rigidbody2D>())) if (!r.isKinematic) r.transform.position += (r.velocity = r.velocity * Math.Max(0, 1 - r.drag * deltaTime)) * deltaTime;
        foreach (MonoBehaviour m in ms) if (m.enabled && m) Send(m, "Update");
        foreach (var r in routines.ToList()) if (!r.m || Time.time >= r.t) { routines.Remove(r); if (r.m) Step(r.m, r.e); }

        List<Collider2D> cs = objs.Where(g => g && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        List<Vector3> at = cs.Select(c => c.transform.position).ToList();
        var overlaps = new HashSet<(Collider2D, Collider2D)>();
        // Any two enabled colliders whose circles overlap send trigger messages with no
        // Rigidbody2D needed, unlike Unity. They also come after Update and coroutines, where
        // Unity sends them in the physics step before Update.
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                Vector3 d = at[i] - at[j];
                float r = cs[i].radius + cs[j].radius;
                if (d.x * d.x + d.y * d.y >= r * r) continue;
                overlaps.Add((cs[i], cs[j]));
                if (!touching.Remove((cs[i], cs[j]))) Touch(cs[i], cs[j], "OnTriggerEnter2D");
            }
        foreach (var (a, b) in touching) Touch(a, b, "OnTriggerExit2D");
        touching = overlaps;

        foreach (GameObject g in dying.ToList()) { g.transform.parent?.kids.Remove(g.transform); Kill(g); }
        dying.Clear();
    }
    static void Kill(GameObject g) { g.dead = true; g.comps.ForEach(c => c.dead = true); scene.Remove(g); g.transform.kids.ForEach(k => Kill(k.gameObject)); }
    static void Touch(Collider2D a, Collider2D b, string message) { Tell(a.gameObject, message, b); Tell(b.gameObject, message, a); }
    static void Tell(GameObject g, string message, Collider2D other) { if (g) foreach (MonoBehaviour m in g.comps.OfType<MonoBehaviour>().ToList()) Send(m, message, other); }
    internal static void Awake(MonoBehaviour m) { if (!m.awoken) { m.awoken = true; Send(m, "Awake"); } }

    internal static MethodInfo Method(MonoBehaviour m, string name)
    {
        if (!methods.TryGetValue((m.GetType(), name), out MethodInfo f)) methods[(m.GetType(), name)] = f = m.GetType().GetMethod(name, All);
        return f;
    }
    internal static void Send(MonoBehaviour m, string message, params object[] args)
    {
        MethodInfo f = Method(m, message);
        if (f != null) Call(m, f, args);
    }
    internal static void Call(MonoBehaviour m, MethodInfo f, object[] args)
    {
        try { if (f.Invoke(m, args) is IEnumerator e) Step(m, e); }
        catch (TargetInvocationException x) { Debug.LogError(x.InnerException); }
    }
    internal static void Step(MonoBehaviour m, IEnumerator e)
    {
        try { if (e.MoveNext()) routines.Add((m, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0))); }
        catch (Exception x) { Debug.LogError(x); }
    }
}
