// A stand-in for the Unity engine: the frame loop, time, input, logging, saved values and scene loading, written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    // The host's side of the engine: it runs frames and draws the screen.
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float until; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RunUntil(float time)
        {
            while (Time.frameCount * Time.deltaTime < time - 1e-4f) Step();
        }

        public static void Step()
        {
            SceneManagement.SceneManager.LoadPending();
            Time.time = Time.frameCount * Time.deltaTime;
            var behaviours = Running<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.gameObject.runs)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.Where(b => b.started && b.gameObject.runs)) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner || Time.frameCount > r.frame && Time.time >= r.until - 1e-4f && !Advance(r)) routines.Remove(r);
            foreach (var i in invokes.ToList())
                if (!i.owner) invokes.Remove(i);
                else if (Time.time >= i.time - 1e-4f) { invokes.Remove(i); Call(i.owner, i.method); }
            Contacts();
            Visibility();
            foreach (var g in doomed) { Doom(g.transform); g.transform.SetParent(null, false); }
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            Time.frameCount++;
        }

        static void Doom(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (var child in t.children) Doom(child);
        }

        internal static void Clear()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
        }

        static IEnumerable<T> Running<T>() => objects.Where(g => g.runs).SelectMany(g => g.components.OfType<T>());

        internal static object Call(Component c, string method, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), method), out var m))
                methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Message(GameObject g, string method, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds its time.
        static bool Advance(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.frame = Time.frameCount;
            r.until = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static void Run(Routine r)
        {
            if (Advance(r)) routines.Add(r);
        }

        // Colliders that come to overlap: both get OnCollisionEnter2D once, the one created later first.
        static void Contacts()
        {
            // Any two running circle colliders that overlap, judged by centre distance against
            // their summed radii, raise OnCollisionEnter2D here; Unity also needs a Rigidbody2D on
            // at least one side and detects contacts in its physics step.
            var colliders = Running<CircleCollider2D>().OrderByDescending(c => c.gameObject.order).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    var between = a.transform.position - b.transform.position;
                    if (between.magnitude >= a.worldRadius + b.worldRadius || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    Message(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject, between.normalized));
                    Message(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject, -between.normalized));
                }
            touching = now;
        }

        static void Visibility()
        {
            var camera = Running<Camera>().FirstOrDefault();
            if (camera == null) return;
            // Visibility here is whether the renderer's position falls inside the first running
            // camera's view; Unity goes by the renderer's bounds and counts any camera, the
            // editor's scene view included.
            foreach (var r in Running<Renderer>().ToList())
            {
                var inside = camera.Sees(r.transform.position);
                if (inside == r.visible) continue;
                r.visible = inside;
                Message(r.gameObject, inside ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }

        // The camera's view as a grid of characters, a renderer's the first of its material's name, then the texts and texture offsets.
        public static string Screen(int columns = 24, int rows = 20)
        {
            var grid = Enumerable.Range(0, rows).Select(_ => new string(' ', columns).ToCharArray()).ToArray();
            var below = new StringBuilder();
            var camera = Running<Camera>().First();
            foreach (var r in Running<Renderer>().Where(r => camera.Sees(r.transform.position)))
            {
                var p = camera.WorldToViewportPoint(r.transform.position);
                var glyph = r.sharedMaterial?.name ?? "";
                if (glyph.Trim() != "") grid[Math.Min(rows - 1, (int)((1 - p.y) * rows))][Math.Min(columns - 1, (int)(p.x * columns))] = glyph[0];
                foreach (var o in r.sharedMaterial?.offsets ?? new Dictionary<string, Vector2>()) below.AppendLine($"{r.gameObject.name} {o.Key} {o.Value}");
            }
            foreach (var t in Running<UI.Text>().Where(t => t.text != "")) below.AppendLine($"{t.gameObject.name}: {t.text.Replace("\n", " | ")}");
            var line = "+" + new string('-', columns) + "+";
            return $"{line} {Time.time:F2}\n" + string.Concat(grid.Select(row => $"|{new string(row)}|\n")) + line + "\n" + below;
        }

        internal static void Print(string who, object what) => Console.WriteLine($"{Time.time,7:F2} {who}: {what?.ToString().Replace("\n", " | ")}");
    }

    public static class Time
    {
        /// <summary>
        /// This stub fixes deltaTime at 1/60 s, so every frame has the same length; Unity's
        /// deltaTime is the measured time of the previous frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// This stub has ten keys, numbered from zero; Unity's KeyCode has many more, with values such
    /// as Return at 13.
    /// </summary>
    public enum KeyCode { None, Return, Space, LeftArrow, RightArrow, UpArrow, DownArrow, LeftControl, LeftAlt, LeftShift }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
        {
            ["Jump"] = KeyCode.Space, ["Fire1"] = KeyCode.LeftControl, ["Fire2"] = KeyCode.LeftAlt, ["Fire3"] = KeyCode.LeftShift,
        };

        // For the host: a key goes down or up before the next frame.
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetButton(string button) => held.Contains(buttons[button]);
        public static bool GetButtonDown(string button) => down.Contains(buttons[button]);
        public static bool GetButtonUp(string button) => up.Contains(buttons[button]);

        /// <summary>
        /// Any name other than Horizontal reads the up and down arrows here, and only arrow keys
        /// count; Unity reads the axes set in its Input Manager and throws on an unknown name.
        /// </summary>
        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0)
            : (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Log", message);
    }

    // Saved in PlayerPrefs.txt in the working folder, one key=value a line, and read back at the next start.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        // For the host: the code that builds a scene.
        public static void Register(string name, Action build) => scenes[name] = build;

        // Every live object goes and the scene is built again, between this frame and the next.
        public static void LoadScene(string name) => pending = name;

        internal static void LoadPending()
        {
            if (pending == null) return;
            var build = scenes[pending];
            pending = null;
            Engine.Clear();
            build();
        }
    }
}
