// Stand-in for the Unity engine (not the engine): Application, Screen, SystemInfo, PlayerPrefs (persisted to a file),
// Input (state a host sets), Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // A desktop player: not an editor (the code's editor branches skip jobs such as the update check and SDK calls),
        // not Android/iOS (those branches reach device-only bridges), so the code's plain desktop path runs.
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isPlaying => true;
        public static string dataPath => Path.Combine(AssetLoader.ProjectRoot, "002_SkyWarProto", "Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("SKYWAR_DATA");
                string dir = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "skywar-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Always a local network in this stub, unlike Unity, which reports the device's current
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only logs the URL in this stub; Unity opens it with the system's default handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// width and height are settable in this stub and stay at 1280 by 720 unless a host sets
        /// them; in Unity they are read-only and report the real screen or window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => false;   // nothing is rendered here
    }

    /// <summary>Key/value settings kept in persistentDataPath/PlayerPrefs.txt (one "key\tvalue" line each).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return s_Values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { lock (typeof(PlayerPrefs)) Values[key] = value.ToString(); }
        public static void SetString(string key, string value) { lock (typeof(PlayerPrefs)) Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) Values.Remove(key); }
        /// <summary>
        /// Only this call writes the file in this stub, so values set without it are lost when the
        /// process ends; Unity also writes PlayerPrefs on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            lock (typeof(PlayerPrefs))
                File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Tab = 9, Return = 13, BackQuote = 96, S = 115, UpArrow = 273, DownArrow = 274
    }

    /// <summary>Input state: no mouse or touch screen here, so the pointer stays at the origin; the keyboard is the host's
    /// PressKey: the key goes down in the next frame and up in the one after.</summary>
    public static class Input
    {
        static KeyCode s_Key;
        static int s_DownFrame = -2;
        public static void PressKey(KeyCode key) { s_Key = key; s_DownFrame = Time.frameCount + 1; }
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetKeyDown(KeyCode key) => key == s_Key && Time.frameCount == s_DownFrame;
        public static bool GetKeyUp(KeyCode key) => key == s_Key && Time.frameCount == s_DownFrame + 1;
        public static bool GetMouseButtonDown(int button) => false;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("no touches"); }
    }

    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
        sealed class LocalUser : ILocalUser
        {
            public string id => "0";
            public string userName => "";
            public bool authenticated => false;
            // No game-centre service here: sign-in always fails.
            public void Authenticate(Action<bool> callback) { Debug.Log("Social.localUser.Authenticate: no platform service"); callback?.Invoke(false); }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string id { get; } string userName { get; } }
    public interface ILocalUser : IUserProfile { void Authenticate(Action<bool> callback); bool authenticated { get; } }
}
