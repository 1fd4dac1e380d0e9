// Stand-in for Unity's static services: Time, Input, Screen, Application, PlayerPrefs, Debug and
// scene loading. The host sets what a device would (see EngineHost.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    // Frames run at a fixed 1/60 s.
    public static class Time
    {
        public static float time { get { return Engine.frame / 60f; } }
        public static float deltaTime { get { return 1f / 60f; } }
        public static float smoothDeltaTime { get { return 1f / 60f; } }
        public static float timeSinceLevelLoad { get { return (Engine.frame - Engine.levelFrame) / 60f; } }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static bool buttonDown, buttonUp;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can ever report a press or release here; Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

        // There is no keyboard here.
        public static bool GetKey(KeyCode key) { return false; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // PERSISTENT_DATA_PATH, or the folder "save" in the working directory.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return Directory.CreateDirectory(string.IsNullOrEmpty(path) ? "save" : path).FullName;
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Both write to standard error, so an error looks the same as a plain log line; Unity
        /// sends them to its console and log at different levels.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    // Kept in PlayerPrefs.txt in the data folder: one "type key value" line a key, tab separated.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        internal static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string[] line in File.ReadAllLines(FilePath).Select(line => line.Split('\t', 3)))
            {
                values[line[1]] = line[0] == "int" ? (object)int.Parse(line[2]) : line[2];
            }
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => (pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + pair.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }
    }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The scene is built at the end of the frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.pendingLoads.Add(() => Engine.Load(sceneBuildIndex, operation));
            return operation;
        }

        internal static void RaiseLoaded()
        {
            // The Scene passed is always an empty default value and the mode always Single, unlike
            // Unity, which passes the loaded scene and the mode it was loaded with.
            if (sceneLoaded != null) sceneLoaded(new Scene(), LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
    }
}
