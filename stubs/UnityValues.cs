// Stand-in for the Unity engine's value types and maths (UnityEngine): only what the game's
// scripts use.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator /(Vector2 v, float d) { return new Vector2(v.x / d, v.y / d); }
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

    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }

    public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white { get { return new Color(1f, 1f, 1f); } }
    public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

    public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
}

public struct Quaternion
{
    /// <summary>
    /// This stub's Quaternion has no components, so identity is an empty value, unlike Unity, where
    /// identity is the rotation (0, 0, 0, 1).
    /// </summary>
    public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Bounds
{
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        this.size = size;
    }

    public Vector3 extents { get { return size * 0.5f; } }
    public Vector3 min { get { return center - extents; } }
    public Vector3 max { get { return center + extents; } }
}

public static class Random
{
    static readonly System.Random _random = new System.Random();

    // The int overload excludes max, the float one doesn't.
    public static int Range(int min, int max) { return _random.Next(min, max); }
    public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
}

public static class Mathf
{
    public static float Abs(float f) { return Math.Abs(f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}
