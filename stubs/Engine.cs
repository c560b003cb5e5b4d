// Stand-in for the Unity engine's player loop: it sends the script messages (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, ...) by name, runs coroutines and
// Invoke timers, steps the stand-in physics and loads levels through builders the host registers.
// One Step() is one frame of a fixed length; nothing here reads the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of one frame, in unscaled seconds.</summary>
        public const float kFrameTime = 0.02f;

        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly Dictionary<string, Action> sLevels = new Dictionary<string, Action>();
        private static readonly List<(Object obj, float time)> sPendingDestroy = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
        private static string sPendingLevel;
        private static bool sLoading;
        private static float sFixedAccumulator;

        /// <summary>Destroys every object, clears time and input and reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in sObjects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            sObjects.Clear();
            sPendingDestroy.Clear();
            sLevels.Clear();
            sPendingLevel = null;
            sFixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            PlayerPrefs.Load();
            Application.Reset();
            // A fixed seed makes every run repeat its random choices; Unity seeds its generator
            // differently on each launch.
            Random.InitState(0);
            Social.Reset();
            ChartboostSDK.Chartboost.Reset();
        }

        /// <summary>Registers the builder that makes a level's objects, as a scene file would.</summary>
        public static void RegisterLevel(string name, Action builder) => sLevels[name] = builder;

        /// <summary>Destroys all but the DontDestroyOnLoad objects and builds the named level.</summary>
        public static void LoadLevelNow(string name)
        {
            if (!sLevels.TryGetValue(name, out Action builder)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
            foreach (GameObject g in sObjects.Where(g => g.transform.parent == null && !g.mPersistent).ToArray()) DestroyNow(g);
            Application.loadedLevelName = name;
            Time.sLevelLoadTime = Time.time;
            BuildScene(builder);
        }

        /// <summary>
        /// Runs a builder as a scene load: the objects it makes wake only when it is done, in the
        /// order they were made, so its inspector values are set before any Awake.
        /// </summary>
        public static void BuildScene(Action builder)
        {
            int first = sObjects.Count;
            sLoading = true;
            try { builder(); }
            finally { sLoading = false; }
            // Scripts wake object by object in creation order, while Unity makes no promise about
            // Awake order across objects.
            foreach (GameObject g in sObjects.Skip(first).ToArray())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.mComponents.OfType<MonoBehaviour>().ToArray())
                        if (!m.mAwoken && !m.mDestroyed && g.activeInHierarchy) Wake(m);
        }

        internal static void RequestLevel(string name) => sPendingLevel = name;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; ++i) StepOne();
        }

        private static void StepOne()
        {
            Input.NextFrame();
            Time.BeginFrame();
            StartPending();
            sFixedAccumulator += Time.deltaTime;
            while (sFixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                sFixedAccumulator -= Time.fixedDeltaTime;
                Time.sInFixed = true;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.sInFixed = false;
                StartPending();
            }
            Broadcast("Update");
            RunRoutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            // Animators advance after LateUpdate here, whereas Unity evaluates animation between
            // Update and LateUpdate.
            foreach (Animator a in Live<Animator>()) a.Tick(Time.deltaTime);
            RunRoutines(true);
            EndFrame();
        }

        internal static void EndFrame()
        {
            foreach (var d in sPendingDestroy.Where(d => d.time <= Time.time).ToArray())
            {
                sPendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            if (sPendingLevel != null)
            {
                string level = sPendingLevel;
                sPendingLevel = null;
                LoadLevelNow(level);
            }
        }

        /// <summary>Sends OnApplicationQuit to every behaviour and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour.</summary>
        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused, false);

        internal static IEnumerable<T> Live<T>() where T : Component =>
            sObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<T>()).Where(c => !c.mDestroyed).ToArray();

        private static void Broadcast(string message, object arg = null, bool enabledOnly = true)
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.mAwoken && !m.mDestroyed && m.gameObject.activeInHierarchy && (!enabledOnly || (m.mEnabled && m.mStarted)))
                    Call(m, message, arg, arg != null);
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.mAwoken && !m.mStarted && m.mEnabled && !m.mDestroyed && m.gameObject.activeInHierarchy)
                {
                    m.mStarted = true;
                    Call(m, "Start", null, false);
                }
        }

        // ------------------------------------------------------------------ messages

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (sMethods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found != null) break;
            }
            return sMethods[(type, name, args)] = found;
        }

        /// <summary>Calls a message by name, with or without its argument; false when there is no such method.</summary>
        internal static bool Call(MonoBehaviour target, string name, object arg, bool hasArg)
        {
            MethodInfo m = (hasArg ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
            if (m == null) return false;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception escapes Step with its original trace, whereas Unity
                // logs a script exception and carries on with the frame.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine) StartRoutine(target, routine);
            return true;
        }

        internal static Component AddComponentTo(GameObject g, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(r.mType) == null) AddComponentTo(g, r.mType);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = g;
            g.mComponents.Add(c);
            if (c is MonoBehaviour m && g.activeInHierarchy && !sLoading) Wake(m);
            return c;
        }

        private static void Wake(MonoBehaviour m)
        {
            if (!m.mAwoken)
            {
                m.mAwoken = true;
                Call(m, "Awake", null, false);
            }
            if (m.mEnabled && !m.mDestroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null, false);
        }

        /// <summary>
        /// Makes a change to an object's active state or parent; then every script whose object
        /// left the active hierarchy gets OnDisable and its coroutines stop, and every script whose
        /// object entered it is woken.
        /// </summary>
        internal static void ChangeActive(GameObject g, Action change)
        {
            Transform[] tree = g.transform.SelfAndDescendants().ToArray();
            bool[] was = Array.ConvertAll(tree, t => t.gameObject.activeInHierarchy);
            change();
            bool changed = false;
            for (int i = 0; i < tree.Length; ++i)
            {
                bool now = tree[i].gameObject.activeInHierarchy;
                if (now == was[i]) continue;
                changed = true;
                foreach (MonoBehaviour m in tree[i].gameObject.mComponents.OfType<MonoBehaviour>().ToArray())
                {
                    if (m.mDestroyed) continue;
                    if (now) { if (!sLoading) Wake(m); }
                    else
                    {
                        if (m.mAwoken && m.mEnabled) Call(m, "OnDisable", null, false);
                        foreach (Routine r in m.mRoutines) r.mDone = true;
                    }
                }
            }
            if (changed) Physics.Forget();
        }

        // ------------------------------------------------------------------ destroy

        internal static void Destroy(Object o, float delay)
        {
            if (o is null || o.mDestroyed) return;
            sPendingDestroy.Add((o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.mDestroyed) return;
            if (o is GameObject g)
            {
                bool active = g.activeInHierarchy;
                foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToArray())
                {
                    GameObject go = t.gameObject;
                    foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c, active && go.activeInHierarchy);
                    go.mDestroyed = true;
                    sObjects.Remove(go);
                }
                Physics.Forget();
                g.transform.parent?.mChildren.Remove(g.transform);
            }
            else if (o is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.mComponents.Remove(c);
            }
            else o.mDestroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.mDestroyed) return;
            if (c is MonoBehaviour m)
            {
                if (m.mAwoken && active && m.mEnabled) Call(m, "OnDisable", null, false);
                if (m.mAwoken) Call(m, "OnDestroy", null, false);
                foreach (Routine r in m.mRoutines) r.mDone = true;
            }
            c.mDestroyed = true;
        }

        // ------------------------------------------------------------------ instantiate

        /// <summary>Copies a GameObject tree (or the tree of a component's object) with its components' fields.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToArray())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            foreach (Component c in map.Values.OfType<Component>()) c.OnCloned();
            ChangeActive(copy, () => copy.mActiveSelf = source.mActiveSelf);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, whereas Unity's Instantiate adds (Clone) to it.
            GameObject g = new GameObject(src.name) { layer = src.gameObject.layer, isStatic = src.gameObject.isStatic, tag = src.gameObject.tag };
            g.mActiveSelf = parent == null ? false : src.gameObject.mActiveSelf;
            map[src.gameObject] = g;
            map[src] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.localPosition;
            g.transform.localRotation = src.localRotation;
            g.transform.localScale = src.localScale;
            foreach (Component c in src.gameObject.mComponents.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.mGameObject = g;
                g.mComponents.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.mChildren) CopyTree(child, g.transform, map);
            return g;
        }

        /// <summary>
        /// Script components get their serialized fields (public or [SerializeField]) copied, as in
        /// Unity; the stand-in's own components copy all their state. References into the copied
        /// tree point at the copies.
        /// </summary>
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool isEngine = src.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool isEngineField = f.DeclaringType.Assembly == typeof(Engine).Assembly;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (isEngineField ? (!isEngine && f.DeclaringType != typeof(Behaviour)) : !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        continue;
                    if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o is not null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; ++i) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ------------------------------------------------------------------ coroutines and Invoke

        internal sealed class Routine
        {
            public readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
            public object mWait;
            public float mWaitUntil;
            public bool mDone;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine();
            r.mStack.Push(routine);
            owner.mRoutines.Add(r);
            Advance(r);
            return new Coroutine { mRoutine = r };
        }

        /// <summary>Runs a routine to its next wait, or marks it done once it has finished.</summary>
        private static void Advance(Routine r)
        {
            while (!r.mDone)
            {
                if (r.mStack.Count == 0) { r.mDone = true; return; }
                IEnumerator top = r.mStack.Peek();
                if (!top.MoveNext()) { r.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.mStack.Push(nested); continue; }
                r.mWait = y;
                if (y is WaitForSeconds w) r.mWaitUntil = Time.time + w.mSeconds;
                return;
            }
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
            {
                foreach (Routine r in m.mRoutines.ToArray())
                {
                    if (r.mDone || m.mDestroyed || (r.mWait is WaitForEndOfFrame) != endOfFrame) continue;
                    bool ready = r.mWait switch
                    {
                        WaitForSeconds _ => Time.time >= r.mWaitUntil - 1e-5f,
                        Coroutine c => c.mRoutine.mDone,
                        _ => true,
                    };
                    if (ready) Advance(r);
                }
                m.mRoutines.RemoveAll(r => r.mDone);
            }
        }

        private static void RunInvokes()
        {
            foreach (MonoBehaviour m in sObjects.SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToArray())
            {
                foreach (var invoke in m.mInvokes.Where(i => i.Value <= Time.time + 1e-5f).ToArray())
                {
                    m.mInvokes.Remove(invoke);
                    if (!m.mDestroyed && !Call(m, invoke.Key, null, false))
                        Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + invoke.Key + " couldn't be called.");
                }
            }
        }
    }
}
