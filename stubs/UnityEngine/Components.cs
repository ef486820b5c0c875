// Stand-in for the Unity 4 engine (not Unity): physics queries and triggers, camera, time,
// application and level loading, input, PlayerPrefs, audio, rendering and logging, kept plain.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool enabledFlag = true;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public bool isTrigger;
        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual float Radius { get { return 0f; } }
        internal virtual Vector3 Half { get { return Vector3.zero; } }
        internal virtual bool IsBox { get { return false; } }
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    /// <summary>An axis-aligned box, scaled with its object.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return transform.TransformPoint(center); } }
        internal override Vector3 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x) * size.x, Math.Abs(s.y) * size.y, Math.Abs(s.z) * size.z) * 0.5f; }
        }
        internal override bool IsBox { get { return true; } }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public sealed class Rigidbody : Component
    {
        [field: SerializeField] public Vector3 velocity { get; set; }
        [field: SerializeField] public Vector3 angularVelocity { get; set; }
        /// <summary>
        /// Stored only: Step never applies gravity, so unlike in Unity a body keeps its velocity
        /// with nothing pulling it down.
        /// </summary>
        [field: SerializeField] public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // There is no mass here, so Force acts as Acceleration and Impulse acts as
            // VelocityChange, while Unity divides Force and Impulse by the body's mass.
            velocity += mode == ForceMode.Acceleration || mode == ForceMode.Force ? force * Time.deltaTime : force;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        internal static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        static Vector3 Closest(Collider box, Vector3 p)
        {
            Vector3 c = box.Center, h = box.Half;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a.IsBox && b.IsBox)
            {
                Vector3 d = a.Center - b.Center, s = a.Half + b.Half;
                return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
            }
            if (b.IsBox) { Collider t = a; a = b; b = t; }
            Vector3 p = a.IsBox ? Closest(a, b.Center) : a.Center;
            float r = b.Radius + (a.IsBox ? 0 : a.Radius);
            return (p - b.Center).sqrMagnitude <= r * r;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> hits = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 p = c.IsBox ? Closest(c, position) : c.Center;
                float r = radius + (c.IsBox ? 0 : c.Radius);
                if ((p - position).sqrMagnitude <= r * r) hits.Add(c);
            }
            return hits.ToArray();
        }

        static float Cast(Collider c, Ray ray)
        {
            Vector3 o = ray.origin, d = ray.direction, center = c.Center;
            if (!c.IsBox)
            {
                Vector3 m = o - center;
                float b = Vector3.Dot(m, d), q = m.sqrMagnitude - c.Radius * c.Radius;
                if (q > 0 && b > 0) return -1;
                float disc = b * b - q;
                if (disc < 0) return -1;
                // An origin inside the sphere gives a hit at distance 0, but Unity's raycast does
                // not report a collider that the ray starts inside; the box case below does the
                // same, because tmin starts at 0.
                return Math.Max(0, -b - (float)Math.Sqrt(disc));
            }
            Vector3 h = c.Half;
            float tmin = 0, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { center.x, center.y, center.z }, hs = { h.x, h.y, h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i] - cs[i]) > hs[i]) return -1; continue; }
                float t1 = (cs[i] - hs[i] - os[i]) / ds[i], t2 = (cs[i] + hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = distance;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = Cast(c, ray);
                if (t >= 0 && t <= best) { best = t; hitInfo = new RaycastHit { collider = c }; }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.InScene || !go.activeInHierarchy) continue;
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null) continue;
                // Bodies only move by their velocity and spin: there is no gravity, drag or
                // collision response. Only enter and exit trigger messages are sent, with no
                // OnTriggerStay or OnCollision calls as in Unity.
                go.transform.position += body.velocity * dt;
                Vector3 w = body.angularVelocity;
                if (w.sqrMagnitude > 0) go.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * go.transform.rotation;
            }
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
                if (!touching.Contains((a, b)) && !touching.Contains((b, a))) Tell("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && Valid(a) && Valid(b)) Tell("OnTriggerExit", a, b);
            touching = now;
        }

        static bool Valid(Collider c) { return !c.destroyed && c.enabled && c.gameObject.InScene && c.gameObject.activeInHierarchy; }

        static void Tell(string message, Collider a, Collider b)
        {
            if (Valid(a) && Valid(b)) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (Valid(a) && Valid(b)) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Clear() { touching.Clear(); }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.InScene && go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float Aspect { get { return Screen.width / (float)Screen.height; } }
        float Tan { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float sx = orthographic ? orthographicSize * Aspect : v.z * Tan * Aspect;
            float sy = orthographic ? orthographicSize : v.z * Tan;
            return new Vector3((v.x / sx * 0.5f + 0.5f) * Screen.width, (v.y / sy * 0.5f + 0.5f) * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            float sy = orthographic ? orthographicSize : position.z * Tan;
            Vector3 local = new Vector3(nx * sy * Aspect, ny * sy, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
        public static bool showCursor { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingLoad;
        internal static bool quit;

        /// <summary>
        /// Fixed at Android whatever the machine, while Unity reports the platform it actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get { return loadedLevel < levels.Count ? levels[loadedLevel] : ""; } }
        public static void LoadLevel(int index) { pendingLevel = index; }
        public static void LoadLevel(string name)
        {
            int index = levels.IndexOf(name);
            if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else LoadLevel(index);
        }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return pendingLoad = new AsyncOperation();
        }
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
    }

    public enum KeyCode { K = 107, L = 108, O = 111, P = 112 }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool held, wasHeld;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 is known here; any other button reads as not held.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    /// <summary>Kept in a text file (PLAYERPREFS_FILE, else in the user's folder), written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        internal static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path)
                    ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tank-game", "playerprefs.txt")
                    : path;
            }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        int tab = line.LastIndexOf('\t');
                        if (tab > 0 && int.TryParse(line.Substring(tab + 1), out int v)) values[line.Substring(0, tab)] = v;
                    }
                return values;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(Path, lines);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        internal static void Forget() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void LogError(object message) { Host.errors.Add("" + message); Write(message); }
        static void Write(object message)
        {
            Host.log.Add("" + message);
            Console.Error.WriteLine(message);
        }
    }

    public class GUI
    {
        /// <summary>
        /// Draws nothing; the text is only recorded for Host.Labels.
        /// </summary>
        public static void Label(Rect position, string text) { Host.labels.Add(text); }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] float volumeLevel = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get { return volumeLevel; } set { volumeLevel = Mathf.Clamp01(value); } }
        /// <summary>
        /// isPlaying stays true once set, while Unity's turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always reports success and never stops, while Unity's Play returns false when there is
        /// no clip to play, and its isPlaying ends with the clip.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class Material : Object
    {
        internal Renderer owner;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public Material() { }
        public Material(Material source)
        {
            if (source == null) return;
            color = source.color;
            foreach (KeyValuePair<string, Vector2> kv in source.offsets) offsets[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.scales) scales[kv.Key] = kv.Value;
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material shared;
        public bool enabled = true;
        /// <summary>As in Unity, the first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this) shared = new Material(shared) { owner = this };
                return shared;
            }
        }
    }

    public class GUIElement : Behaviour { }

    public sealed class GUITexture : GUIElement
    {
        public Rect pixelInset;
    }

    /// <summary>Plays for its duration from each activation.</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 1f;
        float started;
        internal override void Activated() { started = Time.time; }
        /// <summary>
        /// Only the time since activation counts here; Unity's IsAlive also takes looping and any
        /// particles still alive into account.
        /// </summary>
        public bool IsAlive(bool withChildren) { return Time.time - started < duration; }
    }
}
