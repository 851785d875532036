// Stand-in for the Unity engine's value types and static services (vectors, colours, touches, time,
// logging, the application, the screen, input, resources, the camera and ray casts). Plain
// replacements with no drawing; the host sets the screen, the input and the registered resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float this[int i] { get { return i == 0 ? x : y; } }
        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None, Escape }

    public enum RuntimePlatform { Android }

    public static class Time
    {
        /// <summary>Seconds since the host's first frame; each frame adds deltaTime.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; set; } = 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message?.ToString()); }
        public static void LogError(object message) { Host.Write("Error: " + message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// The folder PERSISTENT_DATA_PATH names, else "data" under the working folder; created when
        /// missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "data" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Records the level; at the end of the frame the scene's objects go, but those kept.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Host.levelRequested = true;
            Debug.Log("LoadLevel " + name);
        }

        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>Fed by the host for the next frame: touches, and keys pressed or still held in it.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void SetTouches(params Touch[] next) { touches = next; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }
        /// <summary>A key pressed in an earlier frame and still held in this one.</summary>
        public static void HoldKey(KeyCode key) { keysHeld.Add(key); }

        internal static void Clear()
        {
            touches = new Touch[0];
            keysDown.Clear();
            keysHeld.Clear();
        }
    }

    public static class GUI
    {
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text.Length > maxLength ? text.Substring(0, maxLength) : text;
            Host.Write("GUI.TextField: " + text);
            return text;
        }
    }

    /// <summary>Engine assets are not written: the host registers objects under names.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>Registers a prefab; it leaves the scene and gets no Awake, Start or Update itself.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            registered[path] = prefab;
        }

        public static Object Load(string path)
        {
            Object found;
            return registered.TryGetValue(path, out found) ? found : null;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>An orthographic camera at z -10 looking along z; a screen pixel is 1/pixelsPerUnit of a unit.</summary>
    public class Camera : Behaviour
    {
        internal static Camera current;
        public static float pixelsPerUnit { get; set; } = 100;

        public static Camera main
        {
            get
            {
                if (current == null)
                {
                    var go = new GameObject("Main Camera");
                    go.keepOnLoad = true;
                    go.transform.position = new Vector3(0, 0, -10);
                    current = go.AddComponent<Camera>();
                }
                return current;
            }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            return new Ray(new Vector3(point.x / pixelsPerUnit, point.y / pixelsPerUnit, transform.position.z));
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return new Vector3(point.x / pixelsPerUnit, point.y / pixelsPerUnit, transform.position.z + point.z);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The enabled box collider of an active object under the ray's x and y, the nearest in z;
        /// between equals, the one deepest in its tree.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            var found = Host.objects.ToArray().Where(go => go.Live)
                .SelectMany(go => go.GetComponents<BoxCollider>())
                .Where(c => c.enabled && c.Contains(ray.origin))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => Depth(c.transform))
                .FirstOrDefault();
            hit = new RaycastHit { collider = found };
            return found != null;
        }

        private static int Depth(Transform t) { return t.parent == null ? 0 : 1 + Depth(t.parent); }
    }
}
