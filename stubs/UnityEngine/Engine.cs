// Stand-in for Unity's player loop, the part host/ drives: it registers the build scenes and the
// prefabs that Resources hands out, loads a scene, plays frames on game time (Awake, Start, Update,
// coroutines, Destroy at the end of the frame, scene loads) and prints what Unity's console would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
            public bool stopped;
        }

        public static Action<string> Print = Console.WriteLine;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "card-duel");
        public static bool QuitRequested;

        static double Time;
        static int FrameCount;
        public static string SceneName { get; private set; } = "";
        public static IReadOnlyList<GameObject> Objects => objects;
        internal static string Key;

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int pendingScene = -1;
        static bool prefabMode;

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        public static void AddPrefab(string name, Func<GameObject> build)
        {
            prefabMode = true;
            try { prefabs[name] = build(); prefabs[name].name = name; }
            finally { prefabMode = false; }
        }

        internal static GameObject Prefab(string name) => prefabs.TryGetValue(name, out var g) ? g : null;

        internal static void RequestScene(int index) => pendingScene = index;

        /// <summary>Unloads the current scene (its objects are destroyed, static fields stay) and builds scene index.</summary>
        public static void LoadScene(int index)
        {
            pendingScene = -1;
            foreach (var go in objects.ToArray())
                Kill(go);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            SceneName = scenes[index].name;
            Print($"scene {index} {SceneName}");
            building++;
            try { scenes[index].build(); }
            catch (Exception e) { Report(e); }
            finally { building--; }
            foreach (var go in objects.ToArray())
                Wake(go);
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(string key) => Key = key;

        /// <summary>One frame: Start of new components, Update, coroutines, then Destroy and scene loads.</summary>
        public static void Frame(double dt = 0.05)
        {
            Time += dt;
            FrameCount++;
            var live = objects.ToArray();
            foreach (var go in live)
                foreach (var c in go.components.ToArray())
                    if (c.awoken && !c.started && !c.destroyed && go.activeInHierarchy)
                    {
                        c.started = true;
                        Send(c, "Start");
                    }
            foreach (var go in live)
                foreach (var c in go.components.ToArray())
                    if (c.started && !c.destroyed && go.activeInHierarchy)
                        Send(c, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.stopped) continue;
                if (r.owner.destroyed) { routines.Remove(r); continue; }
                if (r.frame < FrameCount && Time >= r.until - 1e-6) Step(r);
            }
            Key = null;
            while (doomed.Count > 0)
            {
                var batch = doomed.ToArray();
                doomed.Clear();
                foreach (var o in batch) Kill(o);
            }
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        /// <summary>Lets the given game time pass, frame by frame.</summary>
        public static void Wait(double seconds, double dt = 0.05)
        {
            for (double t = 0; t < seconds - 1e-9; t += dt)
                Frame(dt);
        }

        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print($"exception {e.GetType().Name}: {e.Message} {at}");
        }

        internal static void Created(GameObject go)
        {
            if (prefabMode) go.template = true;
            else objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (building == 0 && !c.gameObject.template && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            if (building > 0 || go.template || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
            foreach (var t in go.transform.children.ToArray())
                Wake(t.gameObject);
        }

        internal static GameObject Find(string name) =>
            objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);

        static void Send(Component c, string message)
        {
            var type = c.GetType();
            if (!messages.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (Exception e) { Report(e); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner).ToArray())
            {
                r.stopped = true;
                routines.Remove(r);
            }
        }

        static void Step(Routine r)
        {
            r.frame = FrameCount;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            r.until = r.body.Current is WaitForSeconds w ? Time + w.seconds : Time;
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || doomed.Contains(o)) return;
            doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            foreach (var comp in go.components.ToArray())
                if (comp.awoken) Send(comp, "OnDestroy");
            go.transform.SetParent(null);
            objects.Remove(go);
            foreach (var t in go.transform.children.ToArray())
                Kill(t.gameObject);
            foreach (var comp in go.components) comp.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>Instantiate: the whole hierarchy with every component; references inside it point to the copies.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject root;
            try
            {
                root = Clone(original, null, map);
                root.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component src)
                    {
                        CopyFields(src, (Component)pair.Value, map);
                        Fill((Component)pair.Value);
                    }
            }
            finally { building--; }
            Wake(root);
            return root;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { active = src.activeSelf };
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = dst;
                dst.components.Add(nc);
                map[c] = nc;
            }
            dst.transform.SetParent(parent, false);
            foreach (var child in src.transform.children)
                Clone(child.gameObject, dst.transform, map);
            return dst;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialized(src.GetType()))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var n) ? n : o;
                case UnityEventBase e:
                    return e.CopyWith(map);
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList list when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) nl.Add(Remap(item, map));
                    return nl;
                default:
                    return value;
            }
        }

        /// <summary>Unity's serializer leaves no list, array or string field of a script null.</summary>
        internal static void Fill(Component c)
        {
            if (IsEngineType(c.GetType())) return;
            foreach (var f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }
}
