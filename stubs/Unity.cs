// Stand-in for Unity's UnityEngine: a scene of objects, transforms, vectors.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    private static readonly List<Object> Scene = new();

    public Object() => Scene.Add(this);

    /// <summary>
    /// Finds every object ever constructed, since nothing leaves Scene, unlike Unity, which skips
    /// destroyed and inactive objects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => Scene.OfType<T>().ToArray();
}

public class Transform(Component owner)
{
    internal readonly Component owner = owner;
    public Vector3 position;
    public Transform? parent;
}

public class Component : Object
{
    public readonly Transform transform;

    public Component() => transform = new Transform(this);

    public T? GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
            if (t.owner is T found) return found;
        return default;
    }
}

public class MonoBehaviour : Component;

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 up => new(0f, 1f, 0f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;

    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public static class Random
{
    private static readonly System.Random Source = new();

    public static Vector2 insideUnitCircle
    {
        get
        {
            Vector2 point;
            do point = new(Source.NextSingle() * 2 - 1, Source.NextSingle() * 2 - 1);
            while (point.x * point.x + point.y * point.y > 1);
            return point;
        }
    }
}
