// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour and the inspector attributes): objects, components, hierarchy,
// messages found by name, Instantiate and end-of-frame Destroy. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        private string mName = "";

        public virtual string name { get => mName; set => mName = value; }
        public HideFlags hideFlags { get; set; }

        private static bool IsNull(Object o) => o is null || o.mDestroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Clone(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        public static void Destroy(Object o) => Engine.Destroy(o, 0);
        public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
        /// <summary>
        /// For a component or child object, the stub marks the whole root object as persistent.
        /// Unity applies DontDestroyOnLoad only to root GameObjects.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.mPersistent = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.sObjects.Where(g => g.activeInHierarchy && !g.mDestroyed)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.mComponents.Cast<Object>().Where(c => type.IsInstanceOfType(c) && !c.mDestroyed))
                .ToArray();
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61, DontSave = 52 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mPersistent;
        public int layer;
        public bool isStatic;
        /// <summary>
        /// Any string can be assigned to tag in this stub. Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.sObjects.Add(this);
            Engine.AddComponentTo(this, typeof(Transform));
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => (Transform)mComponents[0];
        public GameObject gameObject => this;
        public bool activeSelf => mActiveSelf;
        public bool activeInHierarchy => mActiveSelf && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            Engine.ChangeActive(this, () => mActiveSelf = value);
        }

        [Obsolete] public void SetActiveRecursively(bool value)
        {
            Engine.ChangeActive(this, () => { foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.mActiveSelf = value; });
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponentTo(this, type);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => mComponents.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.mDestroyed);
        public T[] GetComponents<T>() => mComponents.Where(c => c is T && !c.mDestroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in mComponents.ToArray())
                if (c is MonoBehaviour m && !m.mDestroyed)
                    received |= Engine.Call(m, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The whole argument is compared with each object's own name, so a path such as
        /// "Parent/Child" matches only an object with that literal name. Unity's GameObject.Find
        /// treats '/' as a hierarchy path separator.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.sObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.mDestroyed);
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject.transform;
        public override string name { get => mGameObject.name; set => mGameObject.name = value; }
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
        public void SendMessage(string methodName) => mGameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => mGameObject.SendMessage(methodName, value);
        public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => mGameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Called on a copy made by Instantiate, after its fields were copied.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        public bool enabled
        {
            get => mEnabled;
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour m && gameObject.activeInHierarchy && m.mAwoken)
                    Engine.Call(m, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
        public bool isActiveAndEnabled => mEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;
        internal readonly List<Engine.Routine> mRoutines = new List<Engine.Routine>();
        internal readonly List<KeyValuePair<string, float>> mInvokes = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.mRoutine.mDone = true; }
        public void Invoke(string methodName, float time) => mInvokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
    }

    public class Transform : Component, IEnumerable
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => mParent; set => SetParent(value, true); }
        public Transform root => mParent == null ? this : mParent.root;
        public int childCount => mChildren.Count;
        [Obsolete] public int GetChildCount() => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];
        public IEnumerator GetEnumerator() => mChildren.ToList().GetEnumerator();
        public void SetSiblingIndex(int index)
        {
            // A transform without a parent is left unchanged here. Unity's SetSiblingIndex
            // reorders a root object among the scene's root objects.
            if (mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(Math.Clamp(index, 0, mParent.mChildren.Count), this);
        }

        public void SetParent(Transform p, bool worldPositionStays) => Engine.ChangeActive(gameObject, () =>
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            mParent?.mChildren.Remove(this);
            mParent = p;
            p?.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        });

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in mChildren.ToArray())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        /// <summary>A child by name, or by a path of names joined with '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.mChildren.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);
        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
            set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => mParent == null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space space)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine mRoutine; }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute
    {
        public Type mType;
        public RequireComponent(Type type) { mType = type; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
