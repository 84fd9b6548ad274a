// Stand-in for Unity's services (not a rebuild of Unity): Time, Input, Application, PlayerPrefs
// kept in a file, Debug, events, the SceneManager's host-set build list, and the Java bridge of a
// phone, with the apps the host lists as installed. The host sets what a device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        static double now;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time => (float)now;
        internal static double timeAsDouble => now;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Real time here is the sum of the host's frame steps, not the wall clock that Unity
            // reads.
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0; deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        /// <summary>Set by the host: the touches, axes and key state of this frame.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool anyKeyDown { get; set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        internal static void Reset() { touches.Clear(); axes.Clear(); anyKeyDown = false; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string identifier = "";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        /// <summary>The last address OpenURL was asked to open.</summary>
        public static string openedURL;
        /// <summary>
        /// The address is only recorded and logged; Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }

        internal static void Reset()
        {
            identifier = ""; openedURL = null;
            internetReachability = NetworkReachability.NotReachable;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, string> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        static string Get(string key, char type) =>
            Values().TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;

        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        /// <summary>
        /// Does nothing here, because each Set already writes the whole file. Unity may keep
        /// changes in memory until Save or quit.
        /// </summary>
        public static void Save() { }
        internal static void Reset() => values = null;
    }

    public static class Debug
    {
        /// <summary>Everything logged since the last reset, for the host to read.</summary>
        public static readonly List<string> messages = new List<string>();

        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);

        static void Write(string line)
        {
            messages.Add(line);
            Console.WriteLine(line);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>The package names of the apps on the device, filled by the host.</summary>
        public static readonly List<string> installed = new List<string>();

        /// <summary>
        /// Only startActivity does anything, and it just logs the intent's name. Unity's bridge
        /// calls the Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity") Debug.Log("startActivity " + ((AndroidJavaObject)args[0]).className);
        }

        /// <summary>Any Java object asked for comes back as a proxy; a launch intent comes back
        /// only for an installed package, named after it.</summary>
        public T Call<T>(string methodName, params object[] args) =>
            methodName != "getLaunchIntentForPackage" ? (T)(object)new AndroidJavaObject(className + "." + methodName)
            : installed.Contains((string)args[0]) ? (T)(object)new AndroidJavaObject((string)args[0]) : default;

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string[] buildList = new string[0];
        static Scene active = new Scene { buildIndex = -1, name = "" };
        static int? pending;

        /// <summary>Raised once a scene is loaded: the host builds its objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host's build settings: the scene names in build index order.</summary>
        public static void SetBuildList(params string[] names) => buildList = names;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            int i = Array.IndexOf(buildList, sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build list");
            else pending = i;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            Engine.UnloadScene();
            // An index past the build list still loads here, as a scene with an empty name. Unity
            // logs an error and loads nothing.
            active = new Scene { buildIndex = index, name = index < buildList.Length ? buildList[index] : "" };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            buildList = new string[0];
            active = new Scene { buildIndex = -1, name = "" };
            pending = null;
            sceneLoaded = null;
        }
    }
}
