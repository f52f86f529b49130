// Stand-in for Unity's static services (Unity is the host and is not rebuilt here): Debug,
// Application, Time, PlayerPrefs (kept in memory), QualitySettings, Screen, Input and the
// Inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor
    }

    public static class Application
    {
        public static string identifier
        {
            get { return "com.DefaultCompany.Game"; }
        }

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whatever the machine; Unity reports the platform
            // the game is running on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static int loadedLevel
        {
            get { return Engine.SceneIndex; }
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }

        /// <summary>
        /// This stub only stores the URL in Engine.OpenedUrl for tests to read; Unity opens it in
        /// the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrl = url;
        }

        /// <summary>
        /// Only logs here; Unity closes a built player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Does nothing in this stub; Unity writes the preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None,
        Escape,
        Space,
        R
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
