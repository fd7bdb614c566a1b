// Stand-in for the Unity engine: time, input, screen, application settings, storage of
// preferences, JSON, logging and the Android and profiler calls, answered from this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>One pointer, seen both as mouse button 0 and as one touch.</summary>
    public static class Input
    {
        static bool isDown, wasDown;
        static Vector2 lastPosition;
        public static Vector3 mousePosition { get; private set; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;

        internal static void BeginFrame()
        {
            wasDown = isDown;
            isDown = Engine.pointerDown;
            lastPosition = mousePosition;
            mousePosition = Engine.pointer;
        }

        internal static void Reset()
        {
            isDown = wasDown = false;
            mousePosition = Vector3.zero;
            deviceOrientation = DeviceOrientation.Portrait;
        }

        /// <summary>
        /// Any button number other than 0 gives false here, where Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && isDown && !wasDown;
        public static bool GetMouseButton(int button) => button == 0 && isDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !isDown && wasDown;
        public static int touchCount => isDown || wasDown ? 1 : 0;

        public static Touch[] touches
        {
            get
            {
                if (touchCount == 0) return new Touch[0];
                TouchPhase phase = !isDown ? TouchPhase.Ended : !wasDown ? TouchPhase.Began
                    : lastPosition.x != mousePosition.x || lastPosition.y != mousePosition.y ? TouchPhase.Moved : TouchPhase.Stationary;
                return new[] { new Touch { phase = phase, position = mousePosition } };
            }
        }
    }

    /// <summary>1080×1920 unless GAME_SCREEN=WxH.</summary>
    public static class Screen
    {
        public static int width => Size(0);
        public static int height => Size(1);
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown;
        public static bool autorotateToLandscapeLeft;
        public static bool autorotateToLandscapeRight;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;

        static int Size(int i)
        {
            if (Engine.Constructing) throw new InvalidOperationException("the screen size can't be read while a component is being created; read it in Awake or Start");
            string[] wh = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "1080x1920").Split('x');
            return int.Parse(wh[i]);
        }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string; Unity returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0.0";
        public static bool isEditor => false;
        public static SystemLanguage systemLanguage =>
            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        /// <summary>GAME_DATA, else a folder under the home folder (its path must hold no '_').</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".capture-app", "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The machine's shared temporary folder, without a trailing slash; Unity gives a cache
        /// folder of the app's own.
        /// </summary>
        public static string temporaryCachePath => Path.GetTempPath().TrimEnd('/');

        /// <summary>
        /// Prints the URL instead of opening it, so tests read links from the console output.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))).ToLowerInvariant();
        public static string deviceModel => "PC (" + RuntimeInformation.OSArchitecture + ")";
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    /// <summary>Kept in a file under persistentDataPath, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        /// <summary>
        /// Reads the whole file on every get and rewrites it on every set; Unity keeps preferences
        /// in memory and writes them on Save or on quit.
        /// </summary>
        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Load().TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Unlike Unity's JsonUtility, this also writes public properties and skips private
        /// [SerializeField] fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The device's storage: android.os.StatFs answers for the file system that holds the path, or for GAME_FREE_MB.</summary>
    public class AndroidJavaObject : IDisposable
    {
        const long BLOCK = 4096;
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T Call<T>(string methodName, params object[] callArgs)
        {
            // Any class other than StatFs, and any method other than the two block queries, throws
            // here; the real object reaches any Java class.
            if (className != "android.os.StatFs") throw new NotSupportedException(className);
            object value = methodName switch
            {
                "getBlockSizeLong" => BLOCK,
                "getAvailableBlocksLong" => FreeBytes() / BLOCK,
                _ => throw new NotSupportedException(methodName),
            };
            return (T)value;
        }

        long FreeBytes()
        {
            string mb = Environment.GetEnvironmentVariable("GAME_FREE_MB");
            if (!string.IsNullOrEmpty(mb)) return long.Parse(mb) * 1024 * 1024;
            string path = Path.GetFullPath((string)args[0]);
            return DriveInfo.GetDrives().Where(d => path.StartsWith(d.RootDirectory.FullName))
                .OrderByDescending(d => d.RootDirectory.FullName.Length).First().AvailableFreeSpace;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";
        static readonly HashSet<string> granted = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission) => granted.Contains(permission);

        /// <summary>Stands for the user granting it.</summary>
        public static void RequestUserPermission(string permission)
        {
            granted.Add(permission);
            Console.WriteLine("Permission requested: " + permission + " (granted)");
        }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => Math.Max(GC.GetTotalMemory(false), Environment.WorkingSet);
        public static long GetTotalUnusedReservedMemoryLong() => GetTotalReservedMemoryLong() - GetTotalAllocatedMemoryLong();
    }
}
