// Stand-in for Unity's platform services: Debug (prints to the player's output), PlayerPrefs (a
// file in the data folder), Application, Resources (files under Resources/), Screen, SystemInfo
// and Input (the player's back key).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Output(Text(message)); }
        public static void LogError(object message) { Engine.Output("Error: " + Text(message)); }
        static string s_LastException;

        /// <summary>Prints the exception with its stack (the engine's reflection frames left out); the same one again in a row prints once.</summary>
        public static void LogException(Exception e)
        {
            string text = "Exception: " + string.Join("\n", e.ToString().Split('\n').Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_")));
            if (text == s_LastException) return;
            s_LastException = text;
            Engine.Output(text);
        }
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return s_Values;
            }
        }

        internal static void Reload() { s_Values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

    public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Japanese, Korean, Unknown }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return Path.GetFullPath(string.IsNullOrEmpty(dir) ? ".gamedata" : dir);
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? "", out lang) ? lang : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
    }

    public static class Resources
    {
        static readonly string[] Extensions = { ".json", ".txt", ".csv", ".bytes" };

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
            {
                foreach (string ext in Extensions)
                {
                    string file = Path.Combine(Engine.RootDir, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
                return null;
            }
            var blank = (Object)Activator.CreateInstance(systemTypeInstance);
            blank.name = Path.GetFileName(path);
            return blank;
        }

        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

        /// <summary>Art is not here: a folder of sprites loads as one blank placeholder sprite.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            return new[] { new T { name = Path.GetFileName(path) } };
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Player"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        /// <summary>A stable id kept in the data folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }

    /// <summary>The clipboard: what is copied goes to the log.</summary>
    public static class GUIUtility
    {
        public static string systemCopyBuffer
        {
            set { Debug.Log("Clipboard: " + value); }
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static bool s_BackPending, s_BackThisFrame;

        /// <summary>The Android back key: GetKeyDown(Escape) is true for the next frame.</summary>
        public static void PressBack() { s_BackPending = true; }

        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_BackThisFrame; }

        internal static void BeginFrame() { s_BackThisFrame = s_BackPending; s_BackPending = false; }
        internal static void EndFrame() { s_BackThisFrame = false; }
        internal static void Reset() { s_BackPending = s_BackThisFrame = false; }
    }
}
