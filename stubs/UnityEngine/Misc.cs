// Plain stand-in for the Unity engine: Application, PlayerPrefs, Debug, Input, Screen, the small
// enums, and AndroidJavaClass/AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public static class Application
    {
        private static string s_DataFolder;

        // Public setter: the player and tests choose the platform.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        // Stand-in only: root of the data paths below (default: a folder under the system temp dir).
        public static string DataFolder
        {
            get { return s_DataFolder ?? (s_DataFolder = Path.Combine(Path.GetTempPath(), "unity-standin-data")); }
            set { s_DataFolder = value; }
        }

        public static string persistentDataPath { get { return Folder("persistent"); } }
        // On Android the packaged files are inside the package and read through WWW, so the path is a
        // URL (Unity: jar:file://...!/assets); here a file:// URL of the folder.
        public static string streamingAssetsPath
        {
            get
            {
                string path = Folder("data/StreamingAssets");
                return platform == RuntimePlatform.Android ? new Uri(Path.GetFullPath(path)).AbsoluteUri : path;
            }
        }

        private static string Folder(string sub)
        {
            string path = DataFolder.TrimEnd('/', '\\') + "/" + sub;
            Directory.CreateDirectory(path);
            return path;
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        // Ends the frame loop (Engine.RunFor / RunUntil).
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Kept in PlayerPrefs.json in Application.DataFolder, written on every change.
    public static class PlayerPrefs
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, string> s_Data;
        private static string s_File;

        private static Dictionary<string, string> Data()
        {
            string file = Path.Combine(Application.DataFolder, "PlayerPrefs.json");
            if (s_Data == null || s_File != file)
            {
                s_File = file;
                s_Data = null;
                if (File.Exists(file))
                {
                    try { s_Data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)); }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + file + ": " + e.Message); }
                }
                if (s_Data == null) s_Data = new Dictionary<string, string>();
            }
            return s_Data;
        }

        private static string Get(string key, char type)
        {
            lock (s_Lock)
            {
                return Data().TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
            }
        }

        private static void Set(string key, char type, string value)
        {
            lock (s_Lock)
            {
                Data()[key] = type + ":" + value;
                Write();
            }
        }

        private static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, JsonSerializer.Serialize(s_Data));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v != null && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value ?? "");
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Data();
                Write();
            }
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    // Writes to stderr. logger.logEnabled = false silences Log and LogFormat; errors always print.
    public static class Debug
    {
        private static readonly ILogger s_Logger = new Logger();

        public static ILogger logger
        {
            get { return s_Logger; }
        }

        public static void Log(object message)
        {
            if (s_Logger.logEnabled) Console.Error.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            if (s_Logger.logEnabled) Console.Error.WriteLine(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    // No mouse here: the commands act on the UI, so no button goes down or up.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // CallStatic goes to the handler registered for the Java class name; with none it does nothing.
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly Dictionary<string, Action<string, object[]>> s_Handlers = new Dictionary<string, Action<string, object[]>>();
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Action<string, object[]> handler;
            lock (s_Handlers)
            {
                s_Handlers.TryGetValue(m_ClassName ?? "", out handler);
            }
            handler?.Invoke(methodName, args ?? new object[0]);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // Stand-in only: a null handler removes it.
        public static void RegisterHandler(string className, Action<string, object[]> handler)
        {
            lock (s_Handlers)
            {
                if (handler == null) s_Handlers.Remove(className);
                else s_Handlers[className] = handler;
            }
        }
    }
}
