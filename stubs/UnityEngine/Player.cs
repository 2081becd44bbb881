// Stand-in for the Unity engine: the player loop. This is the stand-in's own host API, not Unity's:
// the host (the example or a test) builds scenes, gives input and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; public int order; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> posted = new List<Action>();
        internal static int frameCount;
        internal static int pendingLevel = -1;

        /// <summary>The build list: index -> scene name.</summary>
        public static string[] Levels = new string[0];
        /// <summary>Builds the objects of a scene that was loaded (index, name).</summary>
        public static Action<int, string> SceneBuilder;
        public static float DeltaTime = 1f / 60f;
        public static Vector3 MousePosition;
        public static bool MouseDown;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>A click in GUI coordinates, read by GUI.Button during the next frame's OnGUI.</summary>
        public static Vector2? GuiClick;
        /// <summary>Text typed during the next frame, read by GUI.TextField; '\b' deletes the last letter.</summary>
        public static string TypedText;
        /// <summary>What the viewer does with a video ad that Show plays: watches it to the end, skips it, or it fails.</summary>
        public static Advertisements.ShowResult AdResult = Advertisements.ShowResult.Finished;
        public static readonly List<string> Log = new List<string>();
        public static string LastUrl;
        public static bool QuitRequested;

        public static int ScreenWidth { get { return Screen.w; } set { Screen.w = value; } }
        public static int ScreenHeight { get { return Screen.h; } set { Screen.h = value; } }

        /// <summary>Where PlayerPrefs.Save writes; setting it reads what an earlier run saved there.</summary>
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.file = value; PlayerPrefs.Load(); } }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.prefab && !g.destroyed).ToList(); }

        /// <summary>Builds the first scene of the build list without a load message, as the device does at start.</summary>
        public static void Boot(int level = 0)
        {
            Application.level = level;
            if (SceneBuilder != null) SceneBuilder(level, Levels[level]);
        }

        /// <summary>Takes the object and its children out of the scene: a prefab that Instantiate copies.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform c in go.transform.children) MakePrefab(c.gameObject);
            return go;
        }

        internal static void Post(Action a) { posted.Add(a); }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - DeltaTime / 2;
            while (Time.time < end) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = DeltaTime;
            Time.time += DeltaTime;
            List<Action> messages = posted.ToList();
            posted.Clear();
            foreach (Action a in messages) a();
            RunAwakes();
            Destroys();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (Live(b) && b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }
            // Besides Awake, each frame calls only Start, Update and OnGUI, while Unity also calls
            // FixedUpdate, LateUpdate and OnEnable, which scripts here never receive.
            foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "Update", null, false);
            // OnGUI runs once a frame here, while Unity calls it several times a frame, once for
            // each GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in all) if (Live(b) && b.enabled && b.started) Call(b, "OnGUI", null, false);
            GuiClick = null;
            TypedText = null;
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!Live(c.owner)) { coroutines.Remove(c); continue; }
                if (c.frame == frameCount) continue;
                c.frame = frameCount;
                // Whatever a coroutine yields is ignored and each yield waits exactly one frame,
                // while Unity waits as a yield instruction such as WaitForSeconds asks.
                if (!Guard(c.owner, () => c.routine.MoveNext())) coroutines.Remove(c);
            }
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                Guard(i.owner, () => Method(i.owner.GetType(), i.method, 0).Invoke(i.owner, null));
            }
            Destroys();
            if (pendingLevel >= 0) LoadNow(pendingLevel);
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && !b.go.prefab && b.go.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours() { return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        static void RunAwakes()
        {
            foreach (MonoBehaviour b in awakeQueue.ToList())
            {
                if (b.destroyed || b.go.prefab) { awakeQueue.Remove(b); continue; }
                if (!b.go.activeInHierarchy) continue;
                awakeQueue.Remove(b);
                Awake(b);
            }
        }

        // Objects destroyed by Destroy go at the end of the frame, and before any Start when Awake destroyed them.
        static void Destroys()
        {
            foreach (var d in destroyQueue.Where(d => d.Value <= Time.time + 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null, false);
        }

        static void LoadNow(int level)
        {
            pendingLevel = -1;
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            Application.level = level;
            if (SceneBuilder != null) SceneBuilder(level, Levels[level]);
            RunAwakes();
            Destroys();
            foreach (GameObject g in SceneObjects()) g.SendMessage("OnLevelWasLoaded", level, SendMessageOptions.DontRequireReceiver);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Neither OnDisable nor OnDestroy is sent to the behaviours of a destroyed object,
            // while Unity calls OnDestroy on behaviours that had awoken.
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                if (g.transform.parent is not null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component) ((Component)o).go.components.Remove((Component)o);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        /// <summary>For tests: destroys every object and clears PlayerPrefs in memory, time, input and the level.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear();
            awakeQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); posted.Clear();
            frameCount = 0; pendingLevel = -1;
            Time.time = 0; Time.deltaTime = DeltaTime = 1f / 60f;
            Application.level = 0;
            Levels = new string[0]; SceneBuilder = null;
            MousePosition = Vector3.zero; MouseDown = false; Keys.Clear(); GuiClick = null; TypedText = null; AdResult = Advertisements.ShowResult.Finished;
            Log.Clear(); LastUrl = null; QuitRequested = false;
            Screen.w = 960; Screen.h = 640;
            PlayerPrefs.file = null; PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            GUI.skin = null;
            Advertisements.Advertisement.Reset();
            com.example.sochounitysdk.CytarenUnityActivity.Reset();
        }

        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            MethodInfo m = Methods(type, name).FirstOrDefault(x => x.GetParameters().Length == parameters);
            if (m == null) throw new MissingMethodException(type.Name, name);
            return m;
        }

        // Calls a message method by name, as SendMessage does: a method without parameters takes a call
        // with an argument, and an IEnumerator method runs as a coroutine. False when there is none.
        internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            MethodInfo[] found = Methods(b.GetType(), name);
            if (found.Length == 0) return false;
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && hasArg && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": the argument does not fit.");
                return true;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(b, () =>
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
            });
            return true;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        static bool Guard(MonoBehaviour b, Func<bool> f)
        {
            try { return f(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + " in " + b.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
                return false;
            }
        }
        static void Guard(MonoBehaviour b, Action a) { Guard(b, () => { a(); return true; }); }

        // Object.Instantiate: a deep copy in the scene; references that pointed inside the original
        // point inside the copy. Returns the copy of what was passed.
        internal static Object Copy(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(root, map);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            {
                awakeQueue.Remove(b);
                if (b.go.activeInHierarchy) Awake(b); else awakeQueue.Add(b);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(map.Count == 0 ? source.name + "(Clone)" : source.name);
            g.tag = source.tag;
            g.active = source.active;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parent = g.transform;
                cg.transform.localPosition = child.localPosition;
                cg.transform.localRotation = child.localRotation;
                cg.transform.localScale = child.localScale;
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Player).Assembly;
                    bool serialized = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false);
                    if (engine || serialized) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            // A delegate is shared by reference with the copy, while Unity does not serialize a
            // plain delegate field, so its copy keeps the value its own constructor gave.
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
            Object o = v as Object;
            if (o is not null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) n.Add(CopyValue(e, map));
                return n;
            }
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, n, map);
                return n;
            }
            // An object of any other class, such as a Dictionary, is shared by reference between
            // the original and the copy, while Unity does not serialize such a field, so its copy
            // keeps the value its own constructor gave.
            return v;
        }
    }
}
