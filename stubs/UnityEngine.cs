// Stand-in for the Unity engine: the members the scripts call, and what the example needs to host them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public record struct Color(float r, float g, float b);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
}

public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(float x, float y, float z) => new(new(x, y, z));

    static (float, float) Turn(float a, float b, float degrees)
    {
        float r = degrees * MathF.PI / 180;
        return (a * MathF.Cos(r) - b * MathF.Sin(r), a * MathF.Sin(r) + b * MathF.Cos(r));
    }

    // Turns about z, then x, then y.
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        (v.x, v.y) = Turn(v.x, v.y, q.eulerAngles.z);
        (v.y, v.z) = Turn(v.y, v.z, q.eulerAngles.x);
        (v.z, v.x) = Turn(v.z, v.x, q.eulerAngles.y);
        return v;
    }
}

public record struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public record struct Touch(Vector2 position, Vector2 deltaPosition);

public static class Input
{
    public static Touch[] touches = { };
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
}

public static class Screen { public static int width = 1920, height = 1080; }

public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}

/// <summary>
/// The conversion only tests for a null reference, while Unity also gives false for destroyed
/// objects.
/// </summary>
public class Object { public static implicit operator bool(Object o) => o != null; }

public class GameObject : Object
{
    public static List<GameObject> live = new();
    public List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;

    public GameObject() { transform = AddComponent<Transform>(); live.Add(this); }
    public T AddComponent<T>() where T : Component, new() { T c = new() { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// The flag is only set, whereas Unity also sends OnEnable or OnDisable to the object's
    /// scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// An undefined tag gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(g => g.activeSelf && g.tag == tag).ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public void SendMessage(string name, object value = null)
    {
        foreach (Component c in components.ToArray())
        {
            MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (activeSelf && m?.Invoke(c, value == null ? null : new[] { value }) is IEnumerator routine)
            {
                // A coroutine is drained at once, and WaitForSeconds has an empty body, so waits
                // take no time; Unity resumes the coroutine over later frames. A missing method is
                // skipped silently, while Unity's default logs an error.
                while (routine.MoveNext()) { }
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

    public T[] GetComponentsInParent<T>() => gameObject.components.OfType<T>().Concat(transform.parent ? transform.parent.GetComponentsInParent<T>() : new T[0]).ToArray();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 position, localScale = new(1, 1, 1);
    public Quaternion rotation;
    public Vector3 eulerAngles => rotation.eulerAngles;
}

public class MonoBehaviour : Component { public static void print(object message) => Console.WriteLine(message); }

public class Rigidbody : Component { public bool freezeRotation, isKinematic; public float angularDrag = 0.05f; }

public class Collider : Component { public bool isTrigger; }

public class BoxCollider : Collider { }

public class Collision { public Transform transform; }

public class Material
{
    public Dictionary<string, Color> colors = new();
    public void SetColor(string name, Color value) => colors[name] = value;
}

public class MeshRenderer : Component { public bool enabled = true; public Material material = new(); }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public float spatialBlend;
    public bool playOnAwake, loop, isPlaying;
    public AudioClip clip;
    public void Play() => isPlaying = clip;
}

public class WaitForSeconds { public WaitForSeconds(float seconds) { } }
