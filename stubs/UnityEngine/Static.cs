// Stand-in for Unity 5's static services that src/ calls: Time, Input, Random, Application,
// Debug, PlayerPrefs (kept in memory), Resources, Screen, AudioListener, StaticBatchingUtility,
// WaitForSeconds and the inspector attributes. Not Unity's code. Input.Press and Resources.Add
// are the host's members, not Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get { return 0.02f; } }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Every frame here lasts exactly 0.02 s times timeScale, and unscaledDeltaTime is fixed at
        /// 0.02. Unity measures both from the real frame time.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            deltaTime = 0.02f * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            timeScale = 1; time = 0; frameCount = 0; deltaTime = 0.02f;
        }
    }

    public enum KeyCode { Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51 }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>Host member: GetKeyDown(key) is true during the next frame only.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pressed.Clear(); down.Clear(); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static void LoadLevel(string name) { loadedLevelName = name; Engine.pendingLevel = name; }
        /// <summary>
        /// The index becomes its decimal string and is handled as a level name, so loadedLevelName
        /// turns into, for example, "2". Unity loads the scene at that build index instead.
        /// </summary>
        public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.Error.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        /// <summary>Host member: what Resources.Load(path) returns.</summary>
        public static void Add(string path, Object asset) { assets[path] = asset; }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class AudioListener { public static float volume = 1; }

    /// <summary>Nothing is drawn here, so there is nothing to batch.</summary>
    public static class StaticBatchingUtility { public static void Combine(GameObject staticBatchRoot) { } }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class ExecuteInEditMode : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
