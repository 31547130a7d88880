// Stand-in for the Unity engine's player loop: object lifecycle, messages, coroutines, invokes, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> built = new List<Component>();
        static readonly Dictionary<string, int> levelIndex = new Dictionary<string, int>();
        internal static readonly Dictionary<string, Action> levelBuilders = new Dictionary<string, Action>();
        internal static Action otherLevelsBuilder;
        internal static string pendingLevel;
        internal static int frame;
        static int building;

        /// <summary>The world ends as a quitting player's does: every object is destroyed, with OnDestroy.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingStart.Clear(); started.Clear();
            pendingDestroy.Clear(); built.Clear(); levelIndex.Clear(); levelBuilders.Clear(); otherLevelsBuilder = null;
            pendingLevel = null; frame = 0; building = 0;
        }

        // --- lifecycle ---

        internal static void Created(Component c)
        {
            if (building > 0) { built.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (!(c is MonoBehaviour)) return;
            Send(c, "Awake", null);
            if (((Behaviour)c).enabled && c.gameObject.activeInHierarchy && !c.destroyed) Enable(c);
        }

        static void Enable(Component c)
        {
            Send(c, "OnEnable", null);
            if (!started.Contains(c) && !pendingStart.Contains(c)) pendingStart.Add(c);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (building > 0) return;
            foreach (Transform t in go.transform.Subtree())
            {
                if (!Reaches(t, go) || active != t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToList())
                {
                    if (active)
                    {
                        if (!c.awoken) Wake(c);
                        else if (c is Behaviour b && b.enabled) Enable(c);
                    }
                    else if (c.awoken && c is MonoBehaviour m)
                    {
                        if (m.enabled) Call(c, "OnDisable", null);
                        StopCoroutines(m, r => true);
                    }
                }
            }
        }

        /// <summary>Whether every object from t up to go, go left out, is active itself.</summary>
        static bool Reaches(Transform t, GameObject go)
        {
            for (Transform x = t; x.gameObject != go; x = x.parent)
                if (!x.gameObject.activeSelf) return false;
            return true;
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour)) return;
            if (enabled) Enable(b); else Call(b, "OnDisable", null);
        }

        /// <summary>Objects created inside a scene builder wake together afterwards, in creation order.</summary>
        internal static void Build(Action builder)
        {
            building++;
            try { builder(); }
            finally { building--; }
            if (building > 0) return;
            List<Component> list = built.ToList();
            built.Clear();
            foreach (Component c in list)
                if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>
        /// Copies an object with its children and components; references inside the copied tree point at the copies.
        /// The copies wake together afterwards, as a loaded scene's objects do.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source.transform, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            });
            return original is Component c ? map[c] : copy;
        }

        static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.gameObject.tag, layer = source.gameObject.layer };
            go.transform.parent = parent;
            go.transform.localPosition = source.localPosition;
            go.transform.localRotation = source.localRotation;
            go.transform.localScale = source.localScale;
            go.SetActive(source.gameObject.activeSelf);
            map[source.gameObject] = go;
            map[source] = go.transform;
            foreach (Component c in source.gameObject.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.children) CloneTree(child, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain class, is shared by the original
            // and the copy, while Unity gives the copy its own instance of a serializable class
            // field.
            return value;
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
        }

        // --- messages ---

        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        /// <summary>The methods of that name declared on the most-derived type that has one.</summary>
        static MethodInfo[] Find(Type type, string method)
        {
            string key = type.AssemblyQualifiedName + ":" + method;
            if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && x.GetParameters().Length <= 1 && !x.IsAbstract).ToArray();
                if (m.Length > 0) { found = m; break; }
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool Has(Component c, string method) { return Find(c.GetType(), method).Length > 0; }

        /// <summary>Calls the method by name; a method that returns IEnumerator runs as a coroutine.</summary>
        internal static object Call(Component c, string method, object value)
        {
            MethodInfo[] found = Find(c.GetType(), method);
            if (found.Length == 0) return null;
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1) && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0) ?? found[0];
            object[] args = new object[m.GetParameters().Length];
            if (args.Length == 1) args[0] = Convert(value, m.GetParameters()[0].ParameterType);
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Calls the method by name and starts it as a coroutine when it returns IEnumerator.</summary>
        internal static void Send(Component c, string method, object value)
        {
            if (Call(c, method, value) is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, method);
        }

        static object Convert(object value, Type to)
        {
            if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
            if (to.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, to); }
            catch { return value; }
        }

        internal static void Deliver(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (c.destroyed || !(c is MonoBehaviour) || !Has(c, method)) continue;
                    received = true;
                    Send(c, method, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // --- coroutines ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = method };
            c.routines.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Resume(Coroutine c)
        {
            c.waitFrame = -1; c.waitTime = -1; c.waitFor = null;
            while (c.routines.Count > 0)
            {
                IEnumerator top = c.routines.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.routines.Clear(); break; }
                if (!more) { c.routines.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.routines.Push(nested); continue; }
                if (y is Coroutine other) { if (other.done) continue; c.waitFor = other; return; }
                if (y is WaitForSeconds w) { c.waitTime = Time.time + w.seconds; return; }
                // Every other yield, WaitForEndOfFrame and WaitForFixedUpdate included, resumes in
                // the next frame's coroutine pass, while Unity resumes WaitForEndOfFrame in the
                // same frame after rendering and WaitForFixedUpdate after the next physics step.
                c.waitFrame = frame;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (c.waitTime >= 0 && Time.time < c.waitTime) continue;
                if (c.waitFrame >= 0 && frame <= c.waitFrame) continue;
                Resume(c);
            }
        }

        // --- destroy ---

        internal static void QueueDestroy(Object o, float delay)
        {
            if (!ReferenceEquals(o, null)) pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse())
                    foreach (Component c in t.gameObject.components.ToList()) Finish(c);
                foreach (Transform t in go.transform.Subtree()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c is MonoBehaviour m)
            {
                if (m.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
                Call(c, "OnDestroy", null);
            }
            c.destroyed = true;
            if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
            invokes.RemoveAll(i => i.owner == c);
        }

        // --- the frame ---

        static IEnumerable<MonoBehaviour> Running()
        {
            return ActiveComponents().OfType<MonoBehaviour>().Where(m => m.enabled && m.awoken && started.Contains(m));
        }

        internal static void Step(float dt)
        {
            frame++;
            Time.Advance(dt);
            Input.BeginFrame();
            foreach (Component c in pendingStart.ToList())
            {
                if (c.destroyed || !((Behaviour)c).isActiveAndEnabled) continue;
                pendingStart.Remove(c);
                started.Add(c);
                Send(c, "Start", null);
            }
            // FixedUpdate runs exactly once per frame in this stub, on the frame's own deltaTime,
            // while Unity runs it on a fixed timestep, zero or several times in a frame.
            foreach (MonoBehaviour m in Running().ToList()) if (!m.destroyed) Call(m, "FixedUpdate", null);
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour m in Running().ToList()) if (!m.destroyed) Call(m, "Update", null);
            foreach (Invocation i in invokes.ToList())
            {
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.owner.destroyed || !i.owner.gameObject.activeInHierarchy) continue;
                Send(i.owner, i.method, null);
            }
            RunCoroutines();
            foreach (AudioSource a in ActiveComponents().OfType<AudioSource>().ToList()) a.Advance(dt);
            foreach (Animation a in ActiveComponents().OfType<Animation>().ToList()) if (a.enabled) a.Advance(Time.deltaTime);
            foreach (MonoBehaviour m in Running().ToList()) if (!m.destroyed) Call(m, "LateUpdate", null);
            GUILayout.BeginFrame();
            // OnGUI is called once per frame in this stub, while Unity calls it once or more per
            // frame, once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour m in Running().ToList()) if (!m.destroyed) Call(m, "OnGUI", null);
            foreach (KeyValuePair<Object, float> d in pendingDestroy.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null) LoadLevel();
        }

        static void LoadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            // Level indices come from the order in which names are first loaded, counting from 0,
            // while Unity's loadedLevel is the scene's index in the build settings.
            if (!levelIndex.ContainsKey(level)) levelIndex[level] = levelIndex.Count;
            Application.loadedLevelName = level;
            Application.loadedLevel = levelIndex[level];
            Debug.Log("[engine] level loaded: " + level);
            if (levelBuilders.TryGetValue(level, out Action builder) || (builder = otherLevelsBuilder) != null) Build(builder);
            else Debug.Log("[engine] level " + level + " has no builder: it loads empty");
            foreach (GameObject go in objects.ToList()) go.SendMessage("OnLevelWasLoaded", Application.loadedLevel, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal bool done;
        internal int waitFrame = -1;
        internal float waitTime = -1;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
