// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), so the game's scripts run on .NET here. Not the engine's code: only the members
// the scripts call, doing the plain work. EngineHost (Host.cs) drives it as the player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsGone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsGone(a) || IsGone(b)) return IsGone(a) && IsGone(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static implicit operator bool(Object o) { return !IsGone(o); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsGone(obj)) EngineHost.QueueDestroy(obj, Time.time + t);
        }

        /// <summary>
        /// Only a GameObject can be cloned in this stub: any other original, such as a component,
        /// fails the cast with an InvalidCastException. Unity also clones a component's whole
        /// object and returns the matching component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)EngineHost.Clone((GameObject)(Object)original, position, rotation);
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool selfActive = true;
        Transform ownTransform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            Attach(ownTransform);
            EngineHost.Register(this);
        }

        /// <summary>A UI object's RectTransform takes the place of its Transform.</summary>
        internal Transform ReplaceTransform(Transform t)
        {
            t.localPosition = ownTransform.localPosition;
            t.localRotation = ownTransform.localRotation;
            t.localScale = ownTransform.localScale;
            Transform oldParent = ownTransform.parent;
            foreach (Transform child in ownTransform) child.SetParent(t, false);
            ownTransform.SetParent(null, false);
            components.Remove(ownTransform);
            ownTransform.destroyed = true;
            ownTransform = t;
            t.ownerObject = this;
            components.Insert(0, t);
            if (oldParent != null) t.SetParent(oldParent, false);
            return t;
        }

        internal void Attach(Component c)
        {
            c.ownerObject = this;
            components.Add(c);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = ownTransform; t != null; t = t.parent)
                    if (!t.gameObject.selfActive) return false;
                return !destroyed;
            }
        }

        [Obsolete("use activeSelf or activeInHierarchy")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value) EngineHost.AwakeHierarchy(this);
            else EngineHost.StopCoroutinesUnder(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(ownTransform, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t) Collect(child, found, includeInactive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds what RequireComponent asks first; at run time Awake is called at once.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return transform as RectTransform ?? ReplaceTransform(new RectTransform());
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in need.types)
                    if (GetComponent(required) == null) AddComponent(required);
            var c = (Component)Activator.CreateInstance(type, true);
            EngineHost.FillSerializedCollections(c);
            Attach(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        /// <summary>
        /// The name is compared whole with every active object's name. Unity also reads a name
        /// containing a slash as a path through the hierarchy; here such a name matches only an
        /// object whose name contains that slash.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>Calls the method of that name, of any visibility, on every behaviour here.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = EngineHost.FindMethod(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { null });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject ownerObject;

        public GameObject gameObject { get { return ownerObject; } }

        public Transform transform { get { return ownerObject.transform; } }

        public override string name { get { return ownerObject.name; } set { ownerObject.name = value; } }

        /// <summary>
        /// This stub gives the tag no setter, while Unity's Component.tag can also be assigned to
        /// change the owning object's tag.
        /// </summary>
        public string tag { get { return ownerObject.tag; } }

        public T GetComponent<T>() { return ownerObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() { return ownerObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>
        /// Setting enabled here only flips the flag. Unity also calls OnEnable or OnDisable on a
        /// MonoBehaviour when the value changes, and a disabled behaviour gets no Update.
        /// </summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal object waitingFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs to the first yield at once; the rest runs in the frames that follow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            EngineHost.Advance(co);
            return co;
        }

        /// <summary>Stops only that same enumerator object.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in EngineHost.coroutines.Where(c => c.owner == (object)this && c.routine == routine))
                co.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(Type type) { types = new[] { type }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
