// Stand-in for the Unity engine (UnityEngine): the host side — what Unity itself does around the scripts
// (scenes, Resources, the frame loop, input, app pause, prefs file). The player and the tests call it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 60f;
        public static string PrefsFile;
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();

        public static string CurrentScene { get; private set; }

        public static void Reset()
        {
            Engine.Reset();
            _scenes.Clear();
            Resources._assets.Clear();
            CurrentScene = null;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            SystemInfo.Reset();
            Random.Reset();
            PlayerPrefs.Clear();
            if (PrefsFile != null) PlayerPrefs.Load(PrefsFile);
            LeafState.Reset();
        }

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        // Objects not kept by DontDestroyOnLoad go; build() runs with Awake/OnEnable held until it returns
        public static void LoadScene(string name)
        {
            if (!_scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in AllObjects())
                if (!go._destroyed && (object)go._transform._parent == null && !go._keepOnLoad) Engine.DestroyNow(go);
            CurrentScene = name;
            Engine._deferActivation++;
            try { build(); }
            finally { Engine._deferActivation--; }
            foreach (GameObject go in AllObjects())
                foreach (Component c in go._components.ToArray()) Engine.RefreshComponent(c);
        }

        // A GameObject registered here is a prefab: out of the scene, never updated, kept across loads
        public static void RegisterResource(string path, Object asset)
        {
            Resources._assets[path] = asset;
            if (asset is GameObject prefab)
                foreach (GameObject go in Engine.Hierarchy(prefab)) { go._isAsset = true; Engine._objects.Remove(go); }
        }

        public static void Frame()
        {
            // Real time advances by exactly FrameTime each frame here, while in Unity
            // realtimeSinceStartup follows the wall clock.
            Time.realtimeSinceStartup += FrameTime;
            // Unlike Unity, which caps deltaTime at Time.maximumDeltaTime, this step is FrameTime
            // times timeScale with no cap, so the fixed-step loop below runs as many steps as that
            // span holds.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            for (bool started = true; started; )
            {
                started = false;
                foreach (Component c in Engine.LiveComponents(true))
                    if (c is MonoBehaviour && !c._started && Engine.IsLive(c))
                    {
                        c._started = started = true;
                        Messages.Call(c, "Start", null);
                    }
            }

            // Inside FixedUpdate, as in Unity, Time.deltaTime is the fixed step.
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Engine.SendToLive("FixedUpdate", null, true);
                Physics.Step();
            }
            Time.deltaTime = frameDelta;

            Engine.SendToLive("Update", null, true);
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines(false);
            foreach (Component c in Engine.LiveComponents(false)) if (Engine.IsLive(c)) c.EngineTick();
            Engine.SendToLive("LateUpdate", null, true);
            Engine.SendToLive("OnGUI", null, true);
            Scheduler.RunCoroutines(true);

            Engine.FlushDestroys();
            if (Application._pendingLevel != null)
            {
                string level = Application._pendingLevel;
                Application._pendingLevel = null;
                LoadScene(level);
            }
            Input.ClearEdges();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void SetMouse(float x, float y, bool down) { Input.SetMouse(x, y, down); }
        public static void PressKey(KeyCode key) { Input.PressKey(key); }
        public static void SetButton(string name, bool down) { Input.SetButton(name, down); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }

        public static void PauseApp(bool paused)
        {
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components.ToArray())
                        if (c is MonoBehaviour && !c._destroyed) Messages.Call(c, "OnApplicationPause", paused);
        }

        public static void LoadPrefs(string file) { PrefsFile = file; PlayerPrefs.Load(file); }
        public static void SavePrefs() { if (PrefsFile != null) PlayerPrefs.Write(PrefsFile); }
        public static string PrefsText() { return string.Join("\n", PlayerPrefs.Lines()); }

        public static List<GameObject> AllObjects() { return Engine._objects.FindAll(go => !go._destroyed); }

        public static List<T> FindAll<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine._objects.ToArray())
                if (!go._destroyed && go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            return found;
        }

        public static bool RunContextMenu(GameObject go, string label)
        {
            foreach (Component c in go._components.ToArray())
                for (Type t = c.GetType(); c is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        foreach (ContextMenu menu in m.GetCustomAttributes<ContextMenu>())
                            if (menu.menuItem == label && m.GetParameters().Length == 0) { Messages.Run(c, m, null); return true; }
            return false;
        }

        public static void AddLayer(string name, int index) { LayerMask.AddLayer(name, index); }
    }
}
