// Stand-in for the Unity engine, which is not here. In 2D, a Vector2 is a Vector3 at z = 0.
global using Vector2 = UnityEngine.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;

    public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
    {
        var turn = MathF.IEEERemainder(MathF.Atan2(target.y, target.x) - MathF.Atan2(current.y, current.x), MathF.Tau);
        // Keeps the length of current and ignores maxMagnitudeDelta. Unity's RotateTowards also
        // moves the length toward the target's.
        return new Quaternion(Math.Clamp(turn, -maxRadiansDelta, maxRadiansDelta) / Mathf.Deg2Rad) * current;
    }
}

public record struct Quaternion(float angle)
{
    /// <summary>
    /// Keeps only the angle and ignores the axis. Unity rotates about the given axis.
    /// </summary>
    public static Quaternion AngleAxis(float angle, Vector3 axis) => new(angle);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.angle + b.angle);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var (sin, cos) = MathF.SinCos(q.angle * Mathf.Deg2Rad);
        return new(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public static class Mathf { public const float Deg2Rad = MathF.PI / 180; }

/// <summary>
/// This is a fixed 0.02 seconds per frame. In Unity it varies with each frame's real duration.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; }

public static class Input
{
    public static Vector3 mousePosition;
    public static bool leftButtonDown;
    /// <summary>
    /// Ignores the button number. It also stays true while the flag is set, unlike Unity, which
    /// reports only the frame of the press.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => leftButtonDown;
}

public class Camera { public static Camera main = new(); public Vector3 ScreenToWorldPoint(Vector3 position) => position; }

public static class Random { public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min); }

public record WaitForSeconds(float seconds);

public class Transform
{
    public Vector3 localPosition, localScale;
    public Quaternion localRotation;
    public Transform parent;
    /// <summary>
    /// The setter stores the value as local, ignoring the parent. The getter ignores scale. Unity
    /// converts through the parent and applies scale.
    /// </summary>
    public Vector3 position { get => parent?.position + parent?.rotation * localPosition ?? localPosition; set => localPosition = value; }
    public Quaternion rotation { get => parent?.rotation * localRotation ?? localRotation; set => localRotation = value; }
    public Vector3 right { get => rotation * new Vector3(1, 0); set => rotation = new(MathF.Atan2(value.y, value.x) / Mathf.Deg2Rad); }
    internal Transform Copy() => (Transform)MemberwiseClone();
}

public class GameObject
{
    public string name, tag;
    public Transform transform = new();
    internal MonoBehaviour component;

    public GameObject(string name, MonoBehaviour component = null)
    {
        (this.name, this.component) = (name, component);
        component?.gameObject = this;
        Scene.objects.Add(this);
        Scene.Call(component, "Start");
    }

    public T GetComponent<T>() => component is T found ? found : default;
    public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.Find(o => o.tag == tag);
}

public class MonoBehaviour
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name + "(Clone)", (MonoBehaviour)original.component?.MemberwiseClone());
        (copy.transform = original.transform.Copy()).parent = parent;
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Instantiate(original, null);
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        return copy;
    }

    public static T FindObjectOfType<T>() => Scene.objects.Select(o => o.component).OfType<T>().FirstOrDefault();
    public void StartCoroutine(IEnumerator routine) => Scene.Resume(routine);
}

public static class Scene
{
    public static List<GameObject> objects = new();
    static Dictionary<IEnumerator, float> waiting = new();
    static float time;

    public static void Frame()
    {
        time += Time.deltaTime;
        objects.ToList().ForEach(o => Call(o.component, "Update"));
        waiting.Where(w => w.Value <= time).Select(w => w.Key).ToList().ForEach(Resume);
    }

    internal static void Call(MonoBehaviour component, string method) =>
        component?.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);

    internal static void Resume(IEnumerator routine)
    {
        waiting.Remove(routine);
        if (routine.MoveNext())
            waiting[routine] = time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
    }
}
