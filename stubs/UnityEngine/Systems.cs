// Stand-in for Unity's static services: Time, Input (set by the host), Application (levels),
// Screen, Debug, PlayerPrefs (kept in a file), Resources (files under Resources/ and registered
// prefabs), SystemInfo (this machine), QualitySettings, Shader keywords.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float levelStart;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Returns the scaled game time that Advance adds up, so it follows timeScale and stands
        /// still at a scale of zero, unlike Unity, where it is real time since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
        internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; frameCount++; }
        internal static void LevelLoaded() { levelStart = time; }
        internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; timeScale = 1; levelStart = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    /// <summary>Input as the host sets it for the coming frame; what it does not set reads as idle.
    /// "Down" and "Up" states and touches last one frame. ResetInputAxes zeroes the axes and keys,
    /// and held buttons read as released for the rest of that frame only, as in Unity.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> keysDown = new HashSet<string>();
        static readonly bool[] mouse = new bool[3];
        static Touch[] frameTouches = new Touch[0];
        static bool buttonsReset;
        public static Vector3 mousePosition;

        // Host side.
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void PressButton(string name) { held.Add(name); down.Add(name); }
        public static void ReleaseButton(string name) { if (held.Remove(name)) up.Add(name); }
        public static void PressKey(string name) { keysDown.Add(name.ToLowerInvariant()); }
        public static void SetMouse(Vector3 position, int button, bool pressed) { mousePosition = position; mouse[button] = pressed; }
        public static void SetTouches(params Touch[] touches) { frameTouches = touches; }

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static bool GetButton(string name) { return !buttonsReset && held.Contains(name); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        /// <summary>
        /// The stub keeps no held keys, so this is true only on the frame a key is pressed, unlike
        /// Unity, where GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(string name) { return GetKeyDown(name); }
        public static bool GetMouseButton(int button) { return mouse[button]; }
        /// <summary>
        /// Returns the held state, so it is true on every frame the button is down, unlike Unity,
        /// where it is true only on the frame of the press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouse[button]; }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return frameTouches; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
        public static bool multiTouchEnabled = true;
        public static void ResetInputAxes() { axes.Clear(); down.Clear(); up.Clear(); keysDown.Clear(); buttonsReset = true; }

        internal static void EndFrame() { down.Clear(); up.Clear(); keysDown.Clear(); frameTouches = new Touch[0]; buttonsReset = false; }
        internal static void Reset() { ResetInputAxes(); held.Clear(); buttonsReset = false; Array.Clear(mouse, 0, 3); mousePosition = Vector3.zero; frameTouches = new Touch[0]; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static int levelCount { get { return Engine.SceneNames.Count; } }
        public static bool isLoadingLevel { get { return false; } }
        /// <summary>
        /// Fixed to LinuxPlayer on any machine, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return Path.GetDirectoryName(PlayerPrefs.FilePath); } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneNames.IndexOf(name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.SceneNames.IndexOf(name)); }
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only logs and the program keeps running, unlike Unity's player, which quits.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool showCursor = true;
        public static int sleepTimeout;
    }

    public static class Debug
    {
        public static void Log(object message) { if (Engine.Verbose) Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Goes through Log, so warnings print only when Engine.Verbose is set, unlike Unity, which
        /// always logs them.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Engine.LogError(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
    }

    /// <summary>Kept in the JSON file that UNITY_PLAYERPREFS names (default: playerprefs.json in the
    /// temp folder); written at Save, at each frame's end when changed, and when the program ends.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> store = new Dictionary<string, JsonElement>();
        static bool dirty;
        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush(); Load(); }

        public static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "playerprefs.json") : p;
            }
        }

        internal static void Load()
        {
            dirty = false;
            store = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        static void Set<T>(string key, T value) { store[key] = JsonSerializer.SerializeToElement(value); dirty = true; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            JsonElement e; int v;
            return store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            JsonElement e;
            return store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            JsonElement e;
            return store.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteKey(string key) { dirty |= store.Remove(key); }
        public static void DeleteAll() { store.Clear(); dirty = true; }
        public static void Save() { dirty = true; Flush(); }
    }

    /// <summary>Loads files under Resources/ beside the program (text as TextAsset, .wav as AudioClip,
    /// .png as Texture2D; one instance per path) and prefabs the host registered.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static string Root
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "Resources") : p;
            }
        }

        public static void Register(string path, Object asset) { registered[path] = asset; }
        internal static void Reset() { loaded.Clear(); registered.Clear(); }

        public static Object Load(string path)
        {
            Object o;
            if (registered.TryGetValue(path, out o)) return o;
            if (loaded.TryGetValue(path, out o)) return o;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileName(path);
            if (ext == ".wav") o = AudioClip.FromWav(name, File.ReadAllBytes(file));
            else if (ext == ".png") o = Texture2D.FromPng(name, File.ReadAllBytes(file));
            else o = new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = name };
            return loaded[path] = o;
        }
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }
        /// <summary>
        /// Unloads nothing and hands back an operation already finished, unlike Unity, which frees
        /// unreferenced assets over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { finished = true }; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        readonly byte[] data;
        public TextAsset(string text, byte[] bytes) { content = text; data = bytes; }
        public string text { get { return content; } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return content; }
    }

    /// <summary>Reports this machine.</summary>
    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// Always 0, unlike Unity, which reports the graphics memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
    }

    public class Shader : Object
    {
        public static readonly HashSet<string> enabledKeywords = new HashSet<string>();
        public static void EnableKeyword(string keyword) { enabledKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { enabledKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return enabledKeywords.Contains(keyword); }
        /// <summary>
        /// Always gives a new Shader carrying the name, unlike Unity, which returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
