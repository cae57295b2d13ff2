// A plain stand-in for the Unity engine, which is not rebuilt: only the members that src/ calls,
// plus a frame (Engine.Step) and input for the start and the tests to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

#pragma warning disable 660, 661

namespace UnityEngine;

public class Object
{
    public string name;
    internal virtual bool dead => false;

    static bool Alive(Object o) => !(o is null) && !o.dead;

    // A destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroy removes the object and everything under it at once, like DestroyImmediate, whereas
    /// Unity delays Destroy until the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject gameObject) => DestroyImmediate(gameObject);

    public static void DestroyImmediate(GameObject gameObject) =>
        GameObject.all.RemoveAll(g => g.transform.IsUnder(gameObject.transform));
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();

    public Transform transform;
    public bool activeSelf = true;
    internal override bool dead => !all.Contains(this);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    bool activeInHierarchy => !dead && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value)
            Wake();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this, name = name };
        components.Add(c);
        Wake();
        return c;
    }

    internal static IEnumerable<T> Live<T>() =>
        all.ToList().SelectMany(g => g.components.ToList().Where(c => g.activeInHierarchy)).OfType<T>();

    static void Wake()
    {
        foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken))
        {
            b.awoken = true;
            b.Send("Awake");
        }
    }

    internal void Send(string message, object argument) =>
        components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(message, argument));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    internal override bool dead => gameObject.dead;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Inactive objects below are included here, while Unity's overload without arguments skips
    /// them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() =>
        GameObject.all.Where(g => g.transform.IsUnder(transform)).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((this, routine));
    }

    internal void Send(string message, params object[] arguments) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
}

public class WaitForSeconds
{
    internal float until;

    public WaitForSeconds(float seconds) => until = Time.time + seconds;
}

/// <summary>
/// No step treats this type specially, so a routine yielding it resumes in the next step, whereas
/// Unity resumes it at the end of the same frame.
/// </summary>
public class WaitForEndOfFrame
{
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent is null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    internal bool IsUnder(Transform ancestor) => ReferenceEquals(this, ancestor) || parent?.IsUnder(ancestor) == true;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => ((N.Vector3)this).Length();

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
    public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

    /// <summary>
    /// A zero vector normalizes to NaN here, so the angle comes out NaN, while Unity returns 0 for
    /// it.
    /// </summary>
    public static float Angle(Vector3 from, Vector3 to) =>
        MathF.Acos(Math.Clamp(N.Vector3.Dot(N.Vector3.Normalize(from), N.Vector3.Normalize(to)), -1, 1)) * 180 / MathF.PI;

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    const float Degree = MathF.PI / 180;
    N.Quaternion q;

    public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

    // Degrees about Z, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) =>
        new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree) };

    public static Quaternion Inverse(Quaternion r) => new Quaternion { q = N.Quaternion.Inverse(r.q) };

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
    public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
}

public static class Mathf
{
    public static float Pow(float f, float p) => MathF.Pow(f, p);

    // A critically damped spring that reaches the target in about smoothTime.
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        float w = 2 / smoothTime, x = current - target, k = (currentVelocity + w * x) * Time.deltaTime;
        float e = MathF.Exp(-w * Time.deltaTime);
        currentVelocity = (currentVelocity - w * k) * e;
        return target + (x + k) * e;
    }
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

// The keyboard is not rebuilt: the caller sets the axes, and the buttons pressed in the next frame.
public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> pressed = new();

    /// <summary>
    /// An axis never set gives 0 here, while Unity throws for a name missing from its input
    /// settings and smooths keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object, new()
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        var name = Path.GetFileName(path);
        return Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Any() ? new T { name = name } : null;
    }
}

public class Texture2D : Object
{
}

public class Material
{
    public Texture2D mainTexture;
}

public class Renderer : Component
{
    public Material material = new Material();
}

public class Camera : Behaviour
{
}

public class AudioClip : Object
{
}

// There is no sound device: a played clip prints one line that names it.
public class AudioSource : Behaviour
{
    public AudioClip clip;

    public void Play() => PlayClipAtPoint(clip, transform.position);

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
}

public class Rigidbody : Component
{
    public Vector3 velocity;

    public Quaternion rotation => transform.rotation;

    public void MoveRotation(Quaternion rot) => transform.rotation = rot;
}

public class Collider : Component
{
}

// Overlaps are tested as a sphere at position + center with this radius.
public class CapsuleCollider : Collider
{
    /// <summary>
    /// height is never read, so overlaps ignore it, unlike Unity's capsule.
    /// </summary>
    public float height = 2, radius = .5f;
    public Vector3 center;
}

// One frame of the player loop.
public static class Engine
{
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var due = MonoBehaviour.routines.ToList();
        foreach (var b in GameObject.Live<MonoBehaviour>().Where(b => b.enabled))
        {
            if (!b.started)
            {
                b.started = true;
                b.Send("Start");
            }
            b.Send("Update");
        }
        foreach (var body in GameObject.Live<Rigidbody>())
        {
            // Velocity only moves the body here, with no gravity and no push-back from other
            // colliders, unlike a default Unity Rigidbody.
            body.transform.position += body.velocity * deltaTime;
            var mine = body.GetComponent<CapsuleCollider>();
            foreach (var other in GameObject.Live<CapsuleCollider>().Where(o => mine != null && o != mine))
            {
                var gap = other.transform.position + other.center - body.transform.position - mine.center;
                if (gap.magnitude < mine.radius + other.radius)
                {
                    body.gameObject.Send("OnTriggerStay", other);
                    other.gameObject.Send("OnTriggerStay", mine);
                }
            }
        }
        // Routines started in this frame wait for the next; a destroyed script's routines end.
        foreach (var r in due)
        {
            if (r.owner != null && r.routine.Current is WaitForSeconds w && Time.time < w.until)
                continue;
            if (r.owner == null || !r.routine.MoveNext())
                MonoBehaviour.routines.Remove(r);
        }
        Input.pressed.Clear();
    }
}
