// A stand-in for Unity, not Unity's code: values and static services.
using System;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class Range : Attribute
{
    /// <summary>
    /// The bounds are discarded, whereas Unity's RangeAttribute keeps them as min and max.
    /// </summary>
    public Range(float min, float max)
    {
    }
}

public record struct Vector2(float x, float y)
{
    public Vector2 normalized => ((Vector3)this).normalized;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

public record struct Vector3(float x, float y, float z = 0)
{
    float length => (float)Math.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized => length > 0 ? this * (1 / length) : this;

    public void Normalize() => this = normalized;

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

// Only the turn about z.
public struct Quaternion
{
    internal float angle;

    public static Quaternion identity => new Quaternion();

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI);

    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public static class Random
{
    static System.Random generator = new();

    public static void InitState(int seed) => generator = new System.Random(seed);

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public static class Input
{
    public static Vector3 mousePosition;
}

public class Camera
{
    public static Camera main = new();

    /// <summary>
    /// Returns the point unchanged, whereas Unity converts from screen to world space through the
    /// camera.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public enum CursorLockMode
{
    None
}

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}
