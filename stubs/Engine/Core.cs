// Stand-in for the game engine's values, logging, application, time, input and scenes (namespaces
// UnityEngine and UnityEngine.SceneManagement): plain, only what the game's scripts call. The README
// names it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1f)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Rect
{
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Mathf
{
    public static float Sin(float f) => (float)Math.Sin(f);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode
{
    None,
    Escape,
    J,
    P,
    Mouse0,
    Mouse1,
    Mouse2
}

public class Event
{
    public KeyCode keyCode;
}

/// <summary>A device stand-in: the example presses and releases keys and moves the pointer.</summary>
public static class Input
{
    private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

    /// <summary>
    /// This stub lets InputModule set the pointer position, whereas in Unity Input.mousePosition is
    /// read-only.
    /// </summary>
    public static Vector3 mousePosition { get; set; }

    public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
    public static bool GetKey(KeyCode key) => s_held.Contains(key);
    public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

    public static void Press(KeyCode key)
    {
        if (s_held.Add(key))
        {
            s_down.Add(key);
        }
    }

    public static void Release(KeyCode key)
    {
        if (s_held.Remove(key))
        {
            s_up.Add(key);
        }
    }

    /// <summary>
    /// Here, down and up keys last until this is called; Unity clears them by itself each frame.
    /// </summary>
    internal static void EndFrame()
    {
        s_down.Clear();
        s_up.Clear();
    }
}

public static class Cursor
{
    public static bool visible { get; set; } = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// This stub drops the context argument, which Unity uses to highlight that object in the
    /// editor.
    /// </summary>
    public static void Log(object message, Object context) => Log(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    public static void LogError(object message, Object context) => LogError(message);
    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
}

public static class Application
{
    public static bool quitRequested { get; private set; }

    /// <summary>The setting GAME_DATA_PATH points it elsewhere.</summary>
    public static string persistentDataPath => Folder("GAME_DATA_PATH", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

    /// <summary>The setting GAME_CACHE_PATH points it elsewhere.</summary>
    public static string temporaryCachePath => Folder("GAME_CACHE_PATH", Path.GetTempPath());

    /// <summary>
    /// This stub only sets a flag and logs, whereas Unity closes a built player.
    /// </summary>
    public static void Quit()
    {
        quitRequested = true;
        Debug.Log("Application.Quit() was asked");
    }

    private static string Folder(string setting, string root)
    {
        string path = Environment.GetEnvironmentVariable(setting);
        path = string.IsNullOrEmpty(path) ? Path.Combine(root, "GameData") : path;
        Directory.CreateDirectory(path);
        return path;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class DisallowMultipleComponent : Attribute
{
}

public class Camera : Behaviour
{
}
