// Stand-in for the Unity engine (UnityEngine): Application, Screen, SystemInfo, Input (set by the host), Debug, PlayerPrefs (a file), GUI bits, Physics (trigger overlaps of box colliders each frame, Raycast) and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get; internal set; }
        /// <summary>
        /// Gives the directory that holds the running program, with any trailing separator removed,
        /// rather than Unity's player data folder.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string persistentDataPath
        {
            // Uses a "persistent" folder under the current working directory and creates it on
            // every read, where Unity uses a per-company, per-product folder in user storage.
            get { string p = Path.Combine(Environment.CurrentDirectory, "persistent"); Directory.CreateDirectory(p); return p; }
        }
        /// <summary>
        /// Reports only the Windows, macOS or Linux player, never an editor, mobile or WebGL
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always "1.0" here, where Unity returns the version from the project settings.
        /// </summary>
        public static string version => "1.0";
        /// <summary>
        /// Always reports local network reach, whatever the real connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        // Quit ends nothing by itself: the host watches quitRequested (or the quitting event).
        public static bool quitRequested { get; private set; }
        public static event Action quitting;
        public static void Quit() { quitRequested = true; quitting?.Invoke(); }
        /// <summary>
        /// Only logs the URL, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Stays 1280 by 720 unless the host sets the size, where Unity reports the real screen or
        /// window.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 4096, where Unity reports the device's memory.
        /// </summary>
        public static int systemMemorySize => 4096;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public static void Vibrate() { }
    }

    // Holds what the host sets between frames: SetMouse presses the button for one frame, SetKey holds a key.
    public static class Input
    {
        static int pressFrame = -10;
        static readonly Dictionary<KeyCode, (bool held, int frame)> keys = new Dictionary<KeyCode, (bool, int)>();
        public static Vector3 mousePosition { get; private set; }
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down) pressFrame = Time.frameCount;
        }
        public static void SetKey(KeyCode key, bool down) => keys[key] = (down, Time.frameCount);
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == pressFrame;
        /// <summary>
        /// True only on the frame of the press, where Unity keeps it true for as long as the button
        /// is held. Only button 0 ever reports.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Time.frameCount == pressFrame;
        /// <summary>
        /// Reports the release on the frame right after the press, because the host gives no
        /// separate release.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && Time.frameCount == pressFrame + 1;
        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out var k) && k.held;
        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out var k) && k.held && k.frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keys.TryGetValue(key, out var k) && !k.held && k.frame == Time.frameCount;
        /// <summary>
        /// Always false, so named input buttons never fire.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => false;
        public static int touchCount => 0;
        /// <summary>
        /// Builds a touch from the mouse position for any index, where Unity throws for an index
        /// with no touch.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = mousePosition, fingerId = index };
        internal static void Reset() { pressFrame = -10; keys.Clear(); mousePosition = Vector3.zero; }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) { if (unityLogger.logEnabled) Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) => LogWarning(message);
        /// <summary>
        /// Writes even when logEnabled is false, where Unity's logger stops all messages.
        /// </summary>
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
    public interface ILogger { bool logEnabled { get; set; } }
    public class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    // Kept in <persistentDataPath>/PlayerPrefs.json, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    try { values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : null; }
                    catch (JsonException) { values = null; }
                    values ??= new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        internal static void Reset() => values = null;
    }

    // ---- immediate-mode GUI (draws nothing) ----
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIStyleState { public Color textColor { get; set; } public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public sealed class GUILayoutOption { }
    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
    }
    public class GUIUtility
    {
        /// <summary>
        /// Private here, so nothing outside can use it, where Unity's property is public and tied
        /// to the system clipboard.
        /// </summary>
        static string systemCopyBuffer { get; set; } = "";
    }

    // ---- physics: box colliders on active objects, by their world boxes ----
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }
    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One step a frame: when two enabled colliders on active objects start to overlap, OnTriggerEnter(other) goes to the scripts on both objects.
        internal static void Step()
        {
            var boxes = Boxes(-1);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].c.gameObject != boxes[j].c.gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i].c, boxes[j].c));
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b)))
                {
                    Enter(a, b);
                    Enter(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
                if (self.enabled && other.enabled && self.gameObject.live && other.gameObject.live) Engine.CallMessage(mb, "OnTriggerEnter", other);
        }
        internal static void Reset() => touching.Clear();

        // The enabled box colliders on active objects of the mask's layers, with their world bounds: the corners (center +- size/2) through the transform.
        static List<(BoxCollider c, Vector3 min, Vector3 max)> Boxes(int layerMask)
        {
            var boxes = new List<(BoxCollider, Vector3, Vector3)>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.live && (layerMask & (1 << go.layer)) != 0)
                    foreach (BoxCollider c in go.GetComponents<BoxCollider>())
                    {
                        if (!c.enabled) continue;
                        var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                        Vector3 max = -min;
                        // A rotated box becomes the axis-aligned box around its eight corners, so
                        // overlaps and hits are coarser than Unity's.
                        for (int k = 0; k < 8; k++)
                        {
                            var corner = new Vector3((k & 1) - 0.5f, (k >> 1 & 1) - 0.5f, (k >> 2 & 1) - 0.5f);
                            Vector3 p = c.transform.TransformPoint(c.center + Vector3.Scale(corner, c.size));
                            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                        }
                        boxes.Add((c, min, max));
                    }
            return boxes;
        }
        static bool Overlap((BoxCollider c, Vector3 min, Vector3 max) a, (BoxCollider c, Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        // The nearest box the ray meets within maxDistance (slab test; a ray that starts inside a box meets it at once).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = 0;
            foreach (var (c, min, max) in Boxes(layerMask))
            {
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    if (Math.Abs(d) < 1e-6f) { if (o < min[axis] || o > max[axis]) far = -1; continue; }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // Hits at distance 0 count, where Unity does not report a collider that contains
                // the ray's origin.
                if (near <= far && near <= maxDistance && (hitInfo.collider == null || near < best))
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
                }
            }
            return hitInfo.collider != null;
        }
    }
    public struct LayerMask
    {
        /// <summary>
        /// Knows only these two names and gives -1 for any other, including Unity's other built-in
        /// layers such as "Water".
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1;
    }
}
