// Stand-in for the Unity 4 engine (not Unity): the host side, what Unity itself does around the
// scripts. Used only by example/ and tests/: the build list with its builders, level loading, the
// frame loop, prefab assets, the touch, and clearing everything between tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly List<string> log = new List<string>(), errors = new List<string>(), labels = new List<string>();

        /// <summary>Every line Debug wrote; the errors alone; the texts GUI.Label drew.</summary>
        public static IReadOnlyList<string> Log { get { return log; } }
        public static IReadOnlyList<string> Errors { get { return errors; } }
        public static IReadOnlyList<string> Labels { get { return labels; } }
        public static bool QuitRequested { get { return Application.quit; } }

        /// <summary>The scene names in build order.</summary>
        public static void SetBuildList(params string[] names)
        {
            Application.levels.Clear();
            Application.levels.AddRange(names);
        }

        /// <summary>The builder that makes a level's objects when it loads.</summary>
        public static void SetBuilder(int index, Action builder) { builders[index] = builder; }

        /// <summary>Runs a builder; its objects get Awake and OnEnable once it returns, fields set.</summary>
        public static void Build(Action builder)
        {
            List<GameObject> before = new List<GameObject>(Engine.objects);
            Engine.deferring++;
            try { builder(); }
            finally { Engine.deferring--; }
            foreach (GameObject go in Engine.objects.ToArray())
                if (!before.Contains(go) && go.transform.parent == null) Engine.WakeTree(go);
        }

        /// <summary>Loads a level now, as the end of a frame does.</summary>
        public static void LoadLevel(int index)
        {
            Application.pendingLevel = -1;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
            Engine.FlushDestroyed();
            Application.loadedLevel = index;
            if (builders.TryGetValue(index, out Action builder)) Build(builder);
            if (Application.pendingLoad != null) Application.pendingLoad.isDone = true;
            Application.pendingLoad = null;
        }

        /// <summary>Keeps an object out of the scene as a prefab asset: no Awake, no Update.</summary>
        public static GameObject MarkAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
            return go;
        }

        /// <summary>The touch (mouse) for the coming frames.</summary>
        public static void SetTouch(Vector3 position, bool down)
        {
            Input.mouse = position;
            Input.held = down;
        }

        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>One frame of the given length (real seconds; the scripts see it scaled).</summary>
        public static void Step(float frame = 1f / 30f)
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += frame;
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Engine.Live())
                if (!mb.started) { mb.started = true; Engine.Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Engine.Live()) if (mb.started) Engine.Call(mb, "FixedUpdate");
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Engine.Live()) if (mb.started) Engine.Call(mb, "Update");
            Engine.RunInvokes();
            Engine.RunCoroutines();
            foreach (MonoBehaviour mb in Engine.Live()) if (mb.started) Engine.Call(mb, "OnGUI");
            Input.wasHeld = Input.held;
            Engine.FlushDestroyed();
            if (Application.pendingLevel >= 0) LoadLevel(Application.pendingLevel);
        }

        /// <summary>Steps frames for the given real time, or until the application quits.</summary>
        public static void Run(float seconds, float frame = 1f / 30f)
        {
            for (float t = 0; t < seconds - frame * 0.5f && !Application.quit; t += frame) Step(frame);
        }

        /// <summary>Clears the scene, the engine's state and the loaded save, as a new process.</summary>
        public static void Clear()
        {
            foreach (GameObject go in Engine.objects.ToArray()) go.destroyed = true;
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            Engine.deferring = 0;
            Physics.Clear();
            builders.Clear();
            Application.levels.Clear();
            Application.pendingLevel = -1;
            Application.pendingLoad = null;
            Application.loadedLevel = 0;
            Application.quit = false;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.mouse = Vector3.zero;
            Input.held = Input.wasHeld = false;
            Input.keys.Clear();
            Screen.width = 800;
            Screen.height = 480;
            PlayerPrefs.Forget();
            log.Clear();
            errors.Clear();
            labels.Clear();
        }
    }
}
