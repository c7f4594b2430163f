// Plain stand-in for Unity's runtime services: time, input, the log, saved preferences, the
// application and screen, scenes, cameras and the event system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 1f / 60f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub; Unity reports the real duration of the
        /// last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return frameTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool held;
        internal static int downFrame = -1, upFrame = -1;
        public static Vector3 mousePosition { get; internal set; } = new Vector3(540, 960, 0);

        public static bool GetMouseButton(int button)
        {
            // Only button 0 ever reads as pressed in this stub; Unity also reports the right and
            // middle buttons.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && downFrame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && upFrame == Time.frameCount;
        }
    }

    public static class Debug
    {
        public static Action<string> output = Console.WriteLine;

        public static void Log(object message)
        {
            output(message == null ? "Null" : message.ToString());
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        public static string path = "PlayerPrefs.json";
        static Store store;

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                return store;
            }
        }

        static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Data));
        }

        public static int GetInt(string key)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : 0;
        }

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            // Every change is written to the file at once here; Unity holds changes in memory
            // until PlayerPrefs.Save is called or the application quits.
            Save();
        }

        public static string GetString(string key)
        {
            return Data.strings.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        /// <summary>Drops the cache, so the next read comes from the file, as after a restart.</summary>
        internal static void Reload()
        {
            store = null;
        }
    }

    public static class Application
    {
        internal static bool online = true;
        /// <summary>
        /// Fixed values in this stub: never the editor and always Android, whatever machine runs
        /// it.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get { return online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK"))
                    return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("zh"))
                    return SystemLanguage.ChineseSimplified;
                var names = new Dictionary<string, SystemLanguage>
                {
                    { "en", SystemLanguage.English }, { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean },
                    { "fr", SystemLanguage.French }, { "de", SystemLanguage.German }, { "es", SystemLanguage.Spanish },
                    { "ru", SystemLanguage.Russian }, { "it", SystemLanguage.Italian }, { "pt", SystemLanguage.Portuguese },
                };
                return lang.Length >= 2 && names.TryGetValue(lang.Substring(0, 2), out var l) ? l : SystemLanguage.English;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen argument is ignored in this stub.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private RenderTexture m_TargetTexture;

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public RenderTexture targetTexture
        {
            get { return m_TargetTexture; }
            set { m_TargetTexture = value; }
        }

        public RenderTexture activeTexture { get { return m_TargetTexture; } }

        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string pending;
        internal static string activeName = "";

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly EventSystem instance = new EventSystem();

        public static EventSystem current { get { return instance; } }

        /// <summary>The pointer of the host is always over the game view, never over the UI.</summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
