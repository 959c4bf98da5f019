// Stand-in for the engine (not the engine itself): the frame loop, scene loading, time, input,
// settings and the log. Engine is the host's side: the start registers its scenes here and runs
// the frames; the other classes are the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;   // seconds a frame
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static Vector2 mouse;            // screen pixels, y down
        static bool fPress;
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string levelToLoad;
        public static bool quit;
        public static readonly List<string> printed = new List<string>();

        public static void AddScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) sceneNames.Add(name);
            builders[name] = build;
        }

        // A new object that holds the parts; Place puts it in the scene, else it is a prefab.
        public static GameObject Build(string name, params Component[] parts)
        {
            GameObject go = new GameObject(name);
            foreach (Component c in parts)
            {
                c.gameObject = go;
                go.components.Add(c);
            }
            return go;
        }

        public static GameObject[] Objects { get { return scene.ToArray(); } }

        public static GameObject Place(GameObject go)
        {
            scene.Add(go);
            foreach (Component c in go.components.ToArray())
                c.Call("Awake");
            return go;
        }

        // Empties the scene and the run's state, then builds the named scene as the first one.
        public static void Start(string name)
        {
            levelToLoad = null;
            toDestroy.Clear();
            toDestroy.AddRange(scene);
            EndOfFrame();
            down.Clear();
            held.Clear();
            printed.Clear();
            PlayerPrefs.values.Clear();
            GUI.Reset();
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            quit = false;
            builders[name]();
        }

        public static void Press(float x, float y) { mouse = new Vector2(x, y); fPress = true; }
        public static void Move(float x, float y) { mouse = new Vector2(x, y); }
        public static void Release() { held.Remove("Select"); }
        public static void KeyDown(string name) { down.Add(name); held.Add(name); }
        public static void KeyUp(string name) { held.Remove(name); }

        public static void Frame()
        {
            Time.realtimeSinceStartup += step;
            // Each frame is a fixed 0.02 s scaled by timeScale, and realtimeSinceStartup also
            // grows by 0.02 s, unlike Unity, which measures the real frame time.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            // a press goes to the control drawn under it last frame, else to Input
            if (fPress && !GUI.Press(mouse))
            {
                down.Add("Select");
                held.Add("Select");
            }
            fPress = false;

            List<Component> live = Live();
            foreach (Component c in live)
            {
                if (!c.started)
                {
                    c.started = true;
                    c.Call("Start");
                }
            }
            foreach (Component c in live)
                c.Call("Update");
            foreach (Component c in live)
            {
                Rigidbody body = c as Rigidbody;
                if (body != null && !body.isKinematic && body.useGravity)
                {
                    // Applies only gravity, and only to non-kinematic bodies: there are no
                    // collisions, unlike Unity's physics.
                    body.velocity.y -= 9.81f * Time.deltaTime;
                    body.transform.position += body.velocity * Time.deltaTime;
                }
            }
            foreach (Component c in live)
                c.Call("LateUpdate");
            GUI.BeginFrame();
            foreach (Component c in live)
                c.Call("OnGUI");
            GUI.EndFrame();
            EndOfFrame();
            down.Clear();
        }

        static List<Component> Live()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in scene.ToArray())
                list.AddRange(go.components);
            return list;
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                o.destroyed = true;
                if (o is GameObject go)
                {
                    scene.Remove(go);
                    foreach (Component c in go.components)
                        c.destroyed = true;
                }
                else if (o is Component c)
                    c.gameObject.components.Remove(c);
            }
            if (levelToLoad == null) return;

            string name = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.kept)
                {
                    Object.Destroy(go);
                }
            }
            EndOfFrame();
            builders[name]();
            foreach (Component c in Live())
                c.Call("OnLevelWasLoaded", sceneNames.IndexOf(name));
        }

        internal static void LoadLevel(string name) { levelToLoad = name; }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            printed.Add(line);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float realtimeSinceStartup;
        public static float timeScale = 1;
    }

    public static class Input
    {
        // "Select" is the mouse button; the others are the keys' virtual buttons.
        public static bool GetButtonDown(string name) { return Engine.down.Contains(name); }
        public static bool GetButton(string name) { return Engine.held.Contains(name); }
        public static bool anyKeyDown { get { return Engine.down.Count > 0; } }
        public static Vector3 mousePosition { get { return new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y, 0); } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1024 by 768, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void Quit() { Engine.quit = true; Engine.Print("quit"); }
        /// <summary>
        /// Prints the URL instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("open " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and cleared by Engine.Start, unlike Unity, which saves them between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + message); }
    }
}
