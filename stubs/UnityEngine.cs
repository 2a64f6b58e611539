// A stand-in for the Unity engine, with only what Menu.cs and its host (example/) call. Nothing is
// drawn: the host sets Time, Input and Camera.main, runs the frames and prints what GUI showed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static float Distance(Vector3 a, Vector3 b) {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
        new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion {
    public static Quaternion identity;
}

public struct Color {
    public float r, g, b;

    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color blue => new Color(0, 0, 1);
    public static Color yellow => new Color(1, 1, 0);

    public static Color Lerp(Color a, Color b, float t) =>
        new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t));

    public override string ToString() => $"({r:0.00}, {g:0.00}, {b:0.00})";
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random {
    static System.Random random = new System.Random();

    // max is left out: Range(1, 7) gives 1 to 6
    public static int Range(int min, int max) => random.Next(min, max);
}

public class Object {
    public string name;

    public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        GameObject clone = new GameObject(original.name + "(Clone)");
        clone.transform.position = position;
        return clone;
    }

    // The scene is the host's: what Menu no longer holds is gone.
    public static void Destroy(Object obj) { }
}

public class GameObject : Object {
    public Transform transform = new Transform();

    public GameObject(string name) { this.name = name; }
}

public class Transform {
    public Vector3 position;

    public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
}

public class MonoBehaviour : Object { }

public class Texture : Object { }

public static class Time {
    public static float time, deltaTime, smoothDeltaTime;
}

public static class Input {
    public static Vector3 acceleration;
}

// The phone's screen, the one Menu's layout is drawn for.
public static class Screen {
    public static int width = 410, height = 729;
}

public class Camera {
    public static Camera main;
    public Color backgroundColor;
    public Transform transform = new Transform();
}

// Kept in a file, one key=value a line, so that a run reads what the one before saved.
public static class PlayerPrefs {
    public static string file = "PlayerPrefs.txt";

    static Dictionary<string, int> Read() => File.Exists(file)
        ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Read().GetValueOrDefault(key);

    public static void SetInt(string key, int value) {
        Dictionary<string, int> prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
    }
}

// GUI keeps what OnGUI showed in the current frame; a button is pressed when a tap is pending.
public static class GUI {
    public static GUISkin skin;
    public static List<string> shown = new List<string>();
    public static bool tapped;

    public static void Box(Rect position, string text) { shown.Add("[" + text + "]"); }

    public static bool Button(Rect position, Texture image) {
        shown.Add("<" + image.name + ">");
        // Every button drawn in a tapped frame reports a press. Unity presses only the one under
        // the touch.
        return tapped;
    }
}

public class GUISkin {
    public GUIStyle box = new GUIStyle();
}

public class GUIStyle {
    public int fontSize;
}

public struct Rect {
    /// <summary>
    /// The layout is dropped.
    /// </summary>
    public Rect(float x, float y, float width, float height) { }
}

// The host builds the scene anew when a level is loaded.
public static class Application {
    public static int loadedLevel;
    public static Action<int> onLoadLevel;

    public static void LoadLevel(int level) {
        loadedLevel = level;
        // The new scene is built before this returns, so the caller's frame goes on with the old
        // Menu. Unity loads at the end of the frame.
        onLoadLevel(level);
    }
}
}
