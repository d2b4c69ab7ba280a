// Stand-in for the Unity player loop: the world of objects, the messages sent to scripts, frames,
// scene loading, Instantiate and Destroy. The host registers scenes and steps frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static string pendingLevel;

        internal class Timer { public MonoBehaviour owner; public float due; public string method; }

        /// <summary>Clears the world, time, input, log and the scene list: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); destroyQueue.Clear(); timers.Clear(); coroutines.Clear(); scenes.Clear(); touching.Clear();
            building = 0; pendingLevel = null;
            Time.time = 0; Application.loadedLevel = -1; Application.loadedLevelName = "";
            Input.Clear(); Debug.logs.Clear();
        }

        /// <summary>Adds a scene to the build list; its index is its place in the list.</summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Runs make() as a scene file loads: objects it makes wake only when it ends.</summary>
        public static T Build<T>(Func<T> make)
        {
            building++;
            T result;
            try { result = make(); }
            finally { building--; }
            if (building == 0) WakeAll();
            return result;
        }

        /// <summary>Turns a made object into a prefab: out of the scene, never sent a message.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            roots.Remove(go);
            go.asset = true;
            return go;
        }

        /// <summary>Loads a scene at once (as at the player's start, or at the end of a frame).</summary>
        public static void LoadNow(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' is not in the build list"); return; }
            foreach (var go in roots.ToArray()) if (!go.keep) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            Build<object>(() => { scenes[index].build(); return null; });
        }
        internal static void RequestLoad(string name) => pendingLevel = name;

        /// <summary>Steps frames: Start, Update, timers and coroutines, triggers, OnGUI, then destroys and loads.</summary>
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                // Time advances by the writable fixed deltaTime each frame, whereas Unity measures
                // a varying frame time and does not let scripts set deltaTime.
                Time.time += Time.deltaTime;
                var live = AllBehaviours().ToList();
                // A Start written as an IEnumerator only builds its iterator when sent here, so
                // none of its body runs; Unity would run it as a coroutine.
                foreach (var b in live)
                    if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Send(b, "Start"); }
                foreach (var b in live)
                    if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");
                foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
                {
                    timers.Remove(t);
                    if (t.owner) Send(t.owner, t.method);
                }
                foreach (var co in coroutines.ToList())
                {
                    if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                    if (co.resumeAt <= Time.time) Resume(co);
                    if (co.done) coroutines.Remove(co);
                }
                // Trigger messages come after Update and coroutines here; Unity sends them from
                // its physics step, which runs before Update in a frame.
                Physics2D.Triggers(touching);
                // OnGUI is sent once a frame here; Unity sends it once per GUI event, usually
                // several times a frame.
                foreach (var b in AllBehaviours().ToList())
                    if (b.isActiveAndEnabled && !b.destroyed) Send(b, "OnGUI");
                // Objects destroyed from an OnDestroy go in the same frame.
                while (destroyQueue.Count > 0) { var queued = destroyQueue.ToList(); destroyQueue.Clear(); foreach (var o in queued) DestroyNow(o); }
                if (pendingLevel != null) { string n = pendingLevel; pendingLevel = null; LoadNow(n); }
                Input.EndFrame();
            }
        }

        /// <summary>Steps frames until the condition holds; false if it never did within the limit.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 2000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
            return condition();
        }

        /// <summary>Every object of the loaded scenes, active or not, in hierarchy order.</summary>
        public static IEnumerable<GameObject> SceneObjects() => roots.ToArray().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToArray())
                foreach (var g in Tree(c.gameObject)) yield return g;
        }
        static IEnumerable<Behaviour> AllBehaviours()
            => roots.ToArray().SelectMany(Tree).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().ToArray());
        internal static List<Behaviour> LiveBehaviours(GameObject go)
            => Tree(go).Where(g => g.activeInHierarchy && !g.IsAsset).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        /// <summary>Sends a message by name to one script, private methods too; errors are logged.</summary>
        public static object Send(Component c, string method, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), method, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name + argc), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name + argc)] = m;
        }
        /// <summary>Sends a message to every script of an object (OnTriggerEnter2D and the like).</summary>
        internal static void SendAll(GameObject go, string method, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && b.awoken) Send(b, method, args);
        }

        internal static void Wake(Behaviour b)
        {
            if (building > 0 || b.go.IsAsset || !b.go.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.on && !b.enabledSent && !b.destroyed && b.go.activeInHierarchy) { b.enabledSent = true; Send(b, "OnEnable"); }
        }
        static void WakeAll()
        {
            foreach (var b in roots.ToArray().SelectMany(Tree).ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList())) Wake(b);
        }
        internal static void ActivationChanged(GameObject go, List<Behaviour> before)
        {
            var after = LiveBehaviours(go);
            foreach (var b in before.Except(after)) if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
            foreach (var b in after.Except(before)) Wake(b);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || !b.go.activeInHierarchy) return;
            if (b.on) Wake(b);
            else if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
        }

        internal static void Resume(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                // Any yielded value other than WaitForSeconds, a nested IEnumerator or Coroutine
                // included, waits just one frame here; Unity would wait for that inner routine to
                // finish.
                co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime / 2;
            }
            catch (Exception e) { co.done = true; Debug.LogException(e); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Component comp && !(obj is Transform))
            {
                if (comp is Behaviour b && b.enabledSent) Send(b, "OnDisable");
                if (!(comp is Behaviour bb) || bb.awoken) Send(comp, "OnDestroy");
                comp.go.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) return;
            var tree = Tree(go).ToList();
            foreach (var g in tree)
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                    if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
            foreach (var g in tree)
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                    if (b.awoken) Send(b, "OnDestroy");
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            roots.Remove(go);
            foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
        }

        /// <summary>Copies a hierarchy with every component's fields; inner references point at the copies.</summary>
        internal static T Clone<T>(T original, (Vector3 pos, Quaternion rot)? place) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject CopyGo(GameObject s, Transform parent)
            {
                // The copy keeps the source's name unchanged; Unity's Instantiate appends (Clone)
                // to it.
                var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
                roots.Remove(g);
                map[s] = g;
                map[s.transform] = g.transform;
                var t = (RectTransform)g.transform;
                var st = (RectTransform)s.transform;
                t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
                t.sizeDelta = st.sizeDelta; t.pivot = st.pivot;
                if (parent != null) { t.parentT = parent; parent.children.Add(t); }
                foreach (var c in s.components)
                {
                    if (c is Transform) continue;
                    var copy = (Component)Activator.CreateInstance(c.GetType());
                    copy.go = g;
                    if (c is Behaviour sb) ((Behaviour)copy).on = sb.on;
                    g.components.Add(copy);
                    map[c] = copy;
                }
                foreach (var ch in s.transform.children) CopyGo(ch.gameObject, t);
                return g;
            }
            GameObject root = CopyGo(src, null);
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            if (place != null) { root.transform.localPosition = place.Value.pos; root.transform.localRotation = place.Value.rot; }
            roots.Add(root);
            if (building == 0) foreach (var b in Tree(root).ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList())) Wake(b);
            return (T)map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and non-serialized ones included, and
            // reference values other than Objects and arrays, such as a List, stay shared with the
            // original; Unity copies only serialized fields and gives the copy its own lists.
            for (Type t = from.GetType(); t != null && t.Assembly != typeof(Engine).Assembly || t == typeof(Collider2D); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            // Stand-in components (colliders, UI, media) keep their state in public fields and properties.
            for (Type t = from.GetType(); t != null && t.Assembly == typeof(Engine).Assembly && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a && !a.GetType().GetElementType().IsValueType)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is Array va) return va.Clone();
            return v;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>A fixed step a frame.</summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        internal static readonly List<string> logs = new List<string>();
        /// <summary>Every line logged since the last reset, errors and exceptions too.</summary>
        public static IReadOnlyList<string> Logs => logs;
        /// <summary>Set false to keep lines without printing them.</summary>
        public static bool Echo = true;
        /// <summary>
        /// Fixed true; Unity returns false in a release build.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);
        static void Write(string line) { logs.Add(line); if (Echo) Console.WriteLine(line); }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        /// <summary>Presses a key (or Mouse0) for the next frame; it stays held until released.</summary>
        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with a fixed 1280 by 720 size; Unity reports the real screen through
        /// read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        static string dataPath;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always false; in the Unity editor it is true.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>This program's saved data; a test may point it at a temporary folder.</summary>
        public static string persistentDataPath
        {
            // Unlike Unity's read-only path, this one can be set, and when unset it is first taken
            // from the GAME_DATA_PATH environment variable if that is present.
            get => dataPath ??= Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NavalBattle");
            set { dataPath = value; System.IO.Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File => System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        internal static void Reload() => values = null;
        static void Save()
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
        /// <summary>
        /// Every set writes the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = "i" + value; Save(); }
        public static void SetString(string key, string value) { Values[key] = "s" + value; Save(); }
        public static int GetInt(string key, int defaultValue = 0)
            => Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
        public static string GetString(string key, string defaultValue = "")
            => Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;
    }

    public static class SystemInfo
    {
        /// <summary>A stable id of this machine, from its machine id or else its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
