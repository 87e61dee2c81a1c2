// Stand-in for Unity's value types and engine services (Vector3, Quaternion, Color, Mathf, Camera, Collider,
// Physics, Input, Time, Screen, SystemInfo, Application, PlayerPrefs, Debug...): only what this client calls.
// Time is simulated (a fixed step a frame); settings come from environment variables. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v * (1f / m) : zero; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = Vector3.Normalize(forward);
            // LookRotation here just puts the normalized forward vector in x, y, z with a w of 1,
            // which is not a unit rotation; Unity returns the rotation whose forward axis points
            // along forward.
            return new Quaternion(f.x, f.y, f.z, 1);
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            // Each component is interpolated linearly and the result is not normalized, so it is
            // usually not a unit quaternion; Unity interpolates along the arc and returns a unit
            // rotation.
            return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        /// <summary>
        /// The ray starts at the camera and takes the screen point itself as its direction; Unity
        /// projects the pixel through the camera to a normalized world direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, position); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
        public Vector3 center;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // No 3D scene is rendered here: a ray hits nothing.
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
    }

    public static class Input
    {
        public static bool anyKeyDown { get; set; }
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// This is always false here; Unity reports whether the button was released in this frame.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This gives the simulated time, which moves only when Advance is called; Unity's value
        /// counts real seconds since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        internal static void Advance(float step) { deltaTime = step; time += step; }
        internal static void Reset() { time = 0; deltaTime = 0; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>The device id: the DEVICE_ID setting, else a fixed id.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "0f1e2d3c4b5a69788796a5b4c3d2e1f0"; }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public class AsyncOperation
    {
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback s_pfunLog;
        private static NetworkReachability? s_eReachability;

        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; private set; } = string.Empty;
        public static int loadedLevel { get; private set; }
        public static string streamingAssetsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>The network: the NETWORK_REACHABILITY setting (e.g. NotReachable), else the local network; a test may set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (s_eReachability.HasValue) return s_eReachability.Value;
                string setting = Environment.GetEnvironmentVariable("NETWORK_REACHABILITY");
                return Enum.TryParse(setting, out NetworkReachability r) ? r : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
            set { s_eReachability = value; }
        }

        public static void RegisterLogCallback(LogCallback handler) { s_pfunLog = handler; }
        internal static void Log(string condition, string stackTrace, LogType type)
        {
            LogCallback cb = s_pfunLog;
            if (cb != null) cb(condition, stackTrace, type);
        }

        /// <summary>
        /// This only logs here; Unity shuts the player down, and ignores the call in the editor.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        // Removes every root object not kept by DontDestroyOnLoad and sends OnLevelWasLoaded next frame.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            foreach (GameObject go in PlayerLoop.s_listObjects.ToArray())
            {
                if (!go.m_bDestroyed && go.transform.parent == null && !go.m_bKeepOnLoad) PlayerLoop.DestroyNow(go);
            }
            loadedLevelName = levelName;
            loadedLevel++;
            int level = loadedLevel;
            PlayerLoop.Queue(() => PlayerLoop.SendToAll("OnLevelWasLoaded", level));
            return new AsyncOperation();
        }

        internal static void Reset()
        {
            s_pfunLog = null; s_eReachability = null; loadedLevelName = string.Empty; targetFrameRate = -1;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, and Save does nothing; Unity writes them to
        /// disk.
        /// </summary>
        private static readonly Dictionary<string, object> s_dicValues = new Dictionary<string, object>();

        public static bool HasKey(string key) { return s_dicValues.ContainsKey(key); }
        public static void SetString(string key, string value) { s_dicValues[key] = value; }
        public static void SetInt(string key, int value) { s_dicValues[key] = value; }
        public static string GetString(string key, string defaultValue) { return s_dicValues.TryGetValue(key, out object v) ? v as string ?? defaultValue : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return s_dicValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void DeleteKey(string key) { s_dicValues.Remove(key); }
        public static void DeleteAll() { s_dicValues.Clear(); }
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
            Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? string.Empty, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, type == LogType.Log ? string.Empty : Environment.StackTrace, type);
        }
    }
}
