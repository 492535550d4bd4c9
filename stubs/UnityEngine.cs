// Stand-in for the Unity engine (namespace UnityEngine): the objects the game's scripts call, and what
// the engine does for them: messages (Awake, OnEnable, Start, OnDisable, OnDestroy), activation,
// coroutines on a virtual clock, Destroy at the end of the frame with Unity's null, Instantiate
// cloning, tags, Resources read from the Resources folder beside the binaries, PlayerPrefs kept in a
// file and scene loading handed to the host. No rendering, physics, input or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name { get { return object_name; } set { object_name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        public static void Destroy(Object obj) { Engine.destroy_queue.Add(obj); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        /// <summary>
        /// Components on inactive objects are included, and GetComponentInChildren relies on this
        /// too. Unity's default GetComponentsInChildren skips components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return Engine.Tree(gameObject).SelectMany(g => g.components.OfType<T>()).ToArray(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabled_now, started;

        /// <summary>
        /// A behaviour that is not enabled gets a routine that ends unrun, with no error and no
        /// Coroutine returned; Unity logs an error when the object is inactive.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Each transform keeps its own world values: moving a parent leaves its children in place,
        /// and scales are not combined with the parent's, unlike in Unity.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get { return parent_transform; }
            // Reparenting never disables or wakes behaviours, whereas Unity disables them when the
            // new parent is inactive.
            set
            {
                if (parent_transform is null) Engine.roots.Remove(gameObject); else parent_transform.children.Remove(this);
                parent_transform = value;
                if (value is null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        /// <summary>
        /// These add Euler angles and move along world axes, whereas Unity's Rotate and Translate
        /// work in the object's own space by default.
        /// </summary>
        public void Rotate(Vector3 euler_angles) { eulerAngles += euler_angles; }
        public void Translate(Vector3 translation) { position += translation; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true, is_prefab;

        /// <summary>
        /// Any string is accepted, and FindWithTag gives null for an unknown tag; Unity throws on a
        /// tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy
        {
            get { return active_self && !is_prefab && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was_active = activeInHierarchy;
            active_self = value;
            if (!was_active && activeInHierarchy) Engine.Wake(this);
            else if (was_active && !activeInHierarchy) Engine.Sleep(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return transform.GetComponentsInChildren<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.WakeBehaviour(component as MonoBehaviour);
            return component;
        }

        public static GameObject FindWithTag(string tag) { return Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    /// <summary>The engine's loop, run by the host: frames on a virtual clock, scene loading.</summary>
    public static class Engine
    {
        public const float FRAME_TIME = 0.01f;
        public static Action<string> scene_builder; // the host builds the named scene here
        public static bool quit;

        internal static bool loading;
        internal static double time;
        internal static string pending_level;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroy_queue = new List<Object>();
        static readonly List<MonoBehaviour> pending_start = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public double wake_at; public bool done; }

        public static IEnumerable<GameObject> AllObjects() { return roots.ToArray().SelectMany(Tree); }
        internal static IEnumerable<GameObject> Tree(GameObject go) { return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Tree(t.gameObject))); }

        /// <summary>The scene's objects whose name, or path of names joined by '/', ends with path.</summary>
        public static IEnumerable<GameObject> Find(string path) { return AllObjects().Where(g => ("/" + PathOf(g)).EndsWith("/" + path)); }
        static string PathOf(GameObject go) { return go.transform.parent is null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name; }

        /// <summary>Runs frames until seconds of virtual time have passed, at least one.</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 0.0001;
            do Frame(); while (time < end && !quit);
        }

        public static void Frame()
        {
            // Time advances a fixed 0.01 s per frame rather than with the real clock, and Update,
            // LateUpdate and FixedUpdate are never sent, unlike Unity.
            time += FRAME_TIME;
            foreach (Routine r in routines.ToArray())
                if (!r.done && time >= r.wake_at - 0.0001) Resume(r);
            routines.RemoveAll(r => r.done);
            while (destroy_queue.Count > 0)
            {
                Object o = destroy_queue[0];
                destroy_queue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pending_level != null) LoadLevel();
            // Start comes last, so what a command or a scene load woke has started before the next command.
            foreach (MonoBehaviour b in pending_start.ToArray())
            {
                if (b.destroyed) pending_start.Remove(b);
                else if (b.enabled_now) { pending_start.Remove(b); Send(b, "Start"); }
            }
        }

        static void LoadLevel()
        {
            string level = pending_level;
            pending_level = null;
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            Application.loadedLevelName = level;
            loading = true;
            try { scene_builder(level); }
            finally { loading = false; }
            foreach (GameObject go in roots.ToArray()) if (go.activeInHierarchy) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) WakeBehaviour(c as MonoBehaviour);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void WakeBehaviour(MonoBehaviour b)
        {
            if (b is null || loading || b.enabled_now || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (!b.gameObject.activeInHierarchy) return;
            }
            b.enabled_now = true;
            Send(b, "OnEnable");
            if (!b.started) { b.started = true; pending_start.Add(b); }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.enabled_now) Disable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active_self) Sleep(child.gameObject);
        }

        static void Disable(MonoBehaviour b)
        {
            b.enabled_now = false;
            Send(b, "OnDisable");
            StopCoroutines(b);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines) if (ReferenceEquals(r.owner, owner)) r.done = true;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // A message written as an IEnumerator, such as Start, is only invoked, so its body
            // never runs; Unity runs such a Start as a coroutine.
            try { method?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            try
            {
                r.done = r.owner is not null && !r.owner.enabled_now || !r.steps.MoveNext();
            }
            catch (Exception e) { Debug.Log(e); r.done = true; }
            // Only WaitForSeconds delays a routine. Any other yielded value, even an IEnumerator,
            // resumes it the next frame, where Unity first runs a yielded IEnumerator to its end.
            WaitForSeconds wait = r.done ? null : r.steps.Current as WaitForSeconds;
            r.wake_at = time + (wait == null ? 0 : wait.seconds);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
                return;
            }
            MonoBehaviour b = o as MonoBehaviour;
            if (b is not null && b.enabled_now) Disable(b);
            if (b is not null && b.awoken) Send(b, "OnDestroy");
            o.destroyed = true;
            ((Component)o).gameObject.components.Remove((Component)o);
        }

        // Copies the object with its children and components; public fields are copied, and those that
        // point into the original point at the copies. The copy is then woken.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, copies);
            // The copy is active even when the original is inactive; Unity's Instantiate keeps the
            // original's active state.
            copy.active_self = true;
            if (!loading) Wake(copy);
            return copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active_self = source.active_self };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component d = (Component)Activator.CreateInstance(c.GetType());
                d.gameObject = copy;
                copy.components.Add(d);
                copies[c] = d;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), copies));
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy)) return copy;
            if (!(value is Object[] items)) return value;
            Array remapped = (Array)items.Clone();
            for (int i = 0; i < items.Length; i++) remapped.SetValue(Remap(items[i], copies), i);
            return remapped;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Resources/path.json is a prefab, .txt a TextAsset, any other file an AudioClip.</summary>
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Object asset)) loaded[path] = asset = Read(path);
            return asset;
        }

        static Object Read(string path)
        {
            string name = Path.GetFileName(path);
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".txt")) return new TextAsset { name = name, text = File.ReadAllText(file) };
            // Any file other than .txt or .json becomes an AudioClip carrying only its name; Unity
            // takes the type from the asset.
            if (!file.EndsWith(".json")) return new AudioClip { name = name };
            List<Action> references = new List<Action>();
            GameObject prefab = Node(JsonDocument.Parse(File.ReadAllText(file)).RootElement, name, null, references);
            references.ForEach(set => set());
            return prefab;
        }

        // A prefab: {"components": {"Type": {"field": value, ...}, ...}, "children": [{"name": ..., ...}]}.
        static GameObject Node(JsonElement data, string name, Transform parent, List<Action> references)
        {
            GameObject go = new GameObject(name);
            if (parent is null) { Engine.roots.Remove(go); go.is_prefab = true; } else go.transform.parent = parent;
            if (data.TryGetProperty("components", out JsonElement components))
                foreach (JsonProperty c in components.EnumerateObject())
                {
                    Component component = go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(c.Name)).First(t => t != null));
                    foreach (JsonProperty field in c.Value.EnumerateObject())
                    {
                        FieldInfo f = component.GetType().GetField(field.Name);
                        JsonElement value = field.Value;
                        references.Add(() => f.SetValue(component, Value(value, f.FieldType, go)));
                    }
                }
            if (data.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    Node(child, child.GetProperty("name").GetString(), go.transform, references);
            return go;
        }

        // Numbers, strings and booleans as they are, enums by name, objects by their name in the prefab.
        static object Value(JsonElement value, Type type, GameObject at)
        {
            if (type.IsArray)
            {
                JsonElement[] items = value.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], type.GetElementType(), at), i);
                return array;
            }
            if (type.IsEnum) return Enum.Parse(type, value.GetString());
            if (type != typeof(GameObject) && !type.IsSubclassOf(typeof(Component))) return value.Deserialize(type);
            Transform root = at.transform;
            while (root.parent is not null) root = root.parent;
            GameObject found = Engine.Tree(root.gameObject).First(g => g.name == value.GetString());
            return type == typeof(GameObject) ? found : found.GetComponent(type);
        }
    }

    /// <summary>Integer keys kept in a file, one key=value a line, written on every change.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> keys;

        static Dictionary<string, int> Keys()
        {
            if (keys == null)
                keys = (File.Exists(path) ? File.ReadAllLines(path) : new string[0]).Select(l => l.Split('=')).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));
            return keys;
        }

        public static int GetInt(string key, int defaultValue) { return Keys().TryGetValue(key, out int value) ? value : defaultValue; }
        /// <summary>
        /// Each change rewrites the whole file, whereas Unity writes to disk only on Save or when
        /// the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Keys()[key] = value; Save(); }
        public static void DeleteAll() { keys = new Dictionary<string, int>(); Save(); }
        public static void Save() { File.WriteAllLines(path, Keys().Select(p => p.Key + "=" + p.Value)); }
    }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        // What CaptureScreenshot writes: a blank 1x1 PNG, as there is no renderer.
        const string BLANK_PNG = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==";

        public static string loadedLevelName { get; internal set; } = "";
        public static SystemLanguage systemLanguage
        {
            // This reads the process's UI culture and gives only two values: any language but
            // Korean counts as English, unlike Unity, which reports the device's language.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
        }

        /// <summary>At the end of the frame the scene's objects are destroyed and the host builds the named scene.</summary>
        public static void LoadLevel(string name) { Engine.pending_level = name; }
        /// <summary>
        /// This only sets the flag that Main's loop checks; no OnApplicationQuit is sent, unlike
        /// Unity.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }

        public static void CaptureScreenshot(string filename)
        {
            // The fixed bytes are written at once, whereas Unity captures the rendered screen at
            // the end of the frame.
            File.WriteAllBytes(filename, Convert.FromBase64String(BLANK_PNG));
            Debug.Log("Screenshot: " + filename);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Output goes to standard output with no stack trace; a null message prints an empty line,
        /// where Unity prints Null.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
