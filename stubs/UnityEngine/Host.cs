// The host's part of the engine stand-in: what the Unity player does around the scripts. It builds
// scenes by name from code, makes prefabs outside the scenes, runs frames at 60 a second, feeds the
// mouse, clicks buttons by name, reads the screen's texts and sets the network on or off.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // Presses (true), releases (false) and moves (Vector3), one a frame in the order given.
        static readonly Queue<object> mouseEvents = new Queue<object>();

        public static string sceneName { get { return SceneManager.activeName; } }

        public static bool online
        {
            get { return Application.online; }
            set { Application.online = value; }
        }

        /// <summary>Registers the code that builds a scene; LoadScene(name) runs it.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Every GameObject made inside build is a prefab asset: no messages, kept across loads.</summary>
        public static void MakePrefabs(Action build)
        {
            Engine.makingPrefabs = true;
            try
            {
                build();
            }
            finally
            {
                Engine.makingPrefabs = false;
            }
        }

        /// <summary>Loads the first scene at once, as the player does at start.</summary>
        public static void Start(string firstScene)
        {
            Load(firstScene);
        }

        static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered.");
            foreach (var go in Engine.LiveObjects())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    Engine.DestroyNow(go);
            SceneManager.activeName = name;
            var before = new HashSet<GameObject>(Engine.objects);
            Engine.deferMessages++;
            try
            {
                build();
            }
            finally
            {
                Engine.deferMessages--;
            }
            foreach (var go in Engine.objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList())
                Engine.Wake(go);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.frameTime;
            if (mouseEvents.Count > 0 && mouseEvents.Peek() is Vector3 move)
            {
                mouseEvents.Dequeue();
                Input.mousePosition += move;
            }
            else if (mouseEvents.Count > 0)
            {
                Input.held = (bool)mouseEvents.Dequeue();
                if (Input.held)
                    Input.downFrame = Time.frameCount;
                else
                    Input.upFrame = Time.frameCount;
            }
            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (mb && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Engine.Send(mb, "Start");
                }
            foreach (var mb in behaviours)
                if (mb && mb.started && mb.isActiveAndEnabled)
                    Engine.Send(mb, "Update");
            Engine.RunCoroutines();
            foreach (var camera in Object.FindObjectsOfType<Camera>())
                if (camera && camera.enabled)
                    foreach (var mb in camera.GetComponents<MonoBehaviour>())
                        if (mb.isActiveAndEnabled && mb.awoken)
                            Engine.Send(mb, "OnPostRender");
            Engine.ProcessDestroys();
            if (SceneManager.pending != null)
            {
                string name = SceneManager.pending;
                SceneManager.pending = null;
                Load(name);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Hierarchy().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Every live scene object, roots in order of making, each followed by its children.</summary>
        static List<GameObject> Hierarchy()
        {
            return Engine.LiveObjects().Where(g => g.transform.parent == null).SelectMany(Engine.Tree).ToList();
        }

        /// <summary>Runs frames for the given scaled-free time, 60 a second.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Press()
        {
            mouseEvents.Enqueue(true);
        }

        public static void Drag(float dx, float dy)
        {
            mouseEvents.Enqueue(new Vector3(dx, dy, 0));
        }

        public static void Release()
        {
            mouseEvents.Enqueue(false);
        }

        /// <summary>Clicks the nth active, interactable button named name; false when there is none.</summary>
        public static bool Click(string name, int n = 1)
        {
            var buttons = Hierarchy().Where(g => g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<UI.Button>())
                .Where(b => b != null && b.enabled && b.interactable).ToList();
            if (n < 1 || n > buttons.Count)
                return false;
            try
            {
                buttons[n - 1].onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
            return true;
        }

        /// <summary>The scene's name, then every active Text as "path: text".</summary>
        public static string ScreenText()
        {
            var sb = new StringBuilder("scene: " + sceneName + "\n");
            foreach (var g in Hierarchy())
                foreach (var text in g.GetComponents<UI.Text>())
                    if (text.isActiveAndEnabled)
                        sb.Append(Path(g.transform)).Append(": ").Append(text.text.Replace("\n", "\\n")).Append('\n');
            return sb.ToString();
        }

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }

        /// <summary>Sends OnApplicationQuit, as the player does when the program ends.</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours())
                if (mb.awoken)
                    Engine.Send(mb, "OnApplicationQuit");
        }

        /// <summary>Drops every object, scene and prefab and starts the clock again, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.objects)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                    c.destroyed = true;
            }
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            scenes.Clear();
            mouseEvents.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.held = false;
            Input.downFrame = Input.upFrame = -1;
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Application.online = true;
            SceneManager.pending = null;
            SceneManager.activeName = "";
            PlayerPrefs.Reload();
            AndroidAdMob.Client.Reset();
            Advertisements.Advertisement.Reset();
            SA.Android.GMS.Auth.GooglePlayConnection.Reset();
        }
    }
}
