// Stand-in for the Unity engine's static services as the game's scripts call them: time, screen,
// input (set by the host), prefs kept in memory, scene loading, resources and the Android bridge
// (no Java VM here: calls are logged).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>The host sets what is held; a button or key is down or up on the frame it changed.</summary>
    public static class Input
    {
        static readonly HashSet<object> held = new HashSet<object>(), heldBefore = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static void SetMouseButton(int button, bool isHeld) { Hold(button, isHeld); }
        public static void SetKey(KeyCode key, bool isHeld) { Hold(key, isHeld); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetTouches(params Touch[] current) { touches = current; }

        static void Hold(object input, bool isHeld)
        {
            if (isHeld) held.Add(input); else held.Remove(input);
        }

        public static bool GetMouseButtonDown(int button) { return held.Contains(button) && !heldBefore.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !held.Contains(button) && heldBefore.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            heldBefore.Clear();
            axes.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) ? (string)v : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(loadedLevelName); } }
        public static RuntimePlatform platform { get; set; }

        /// <summary>Loads at the end of the frame: the old scene is gone and the scene's builder, if any, makes the new one.</summary>
        public static void LoadLevel(string name) { Engine.pendingLoad = name; }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Engine.pendingAsync = new AsyncOperation { scene = levelName };
            return Engine.pendingAsync;
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Resources
    {
        /// <summary>The game's prefabs and art are not here: a blank placeholder with an Animator, out of the scene.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
            placeholder.AddComponent<Animator>();
            return placeholder;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }

        /// <summary>No Java VM here: there is no reference to release.</summary>
        public void Dispose() { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
        }

        void Log(string methodName, object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The namespace alone: GameConstants names it and calls nothing in it.
    internal static class Namespace { }
}
