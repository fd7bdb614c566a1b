// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.Destroy(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Copy(source);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        /// <summary>
        /// Returns the bare name; Unity's Object.ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool isPrefab;
        internal string sceneName;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.Register(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InPrefab => isPrefab || (transform.parent != null && transform.parent.gameObject.InPrefab);

        /// <summary>
        /// This only sets the flag: no OnEnable or OnDisable runs here, while Unity calls them when
        /// activation changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                // As in Unity, a RectTransform takes the place of the plain Transform.
                var rt = new RectTransform();
                Transform old = transform, parent = old.parent;
                rt.CopyFrom(old);
                components[components.IndexOf(old)] = rt;
                rt.gameObject = this;
                transform = rt;
                if (parent != null) { old.SetParent(null, false); rt.SetParent(parent, false); }
                foreach (Transform child in old.children.ToArray()) child.SetParent(rt, false);
                return rt;
            }
            // As in Unity, a field initializer that throws (such as one reading the screen) is reported,
            // and the fields after it keep their defaults.
            var c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            bool outer = Engine.Constructing;
            Engine.Constructing = true;
            try { type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes).Invoke(c, null); }
            catch (System.Reflection.TargetInvocationException e) { Console.WriteLine(type.Name + ": " + e.InnerException.Message); }
            finally { Engine.Constructing = outer; }
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.behaviours.Add(m);
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine { }

    public class AsyncOperation
    {
        volatile bool done;
        public bool isDone { get => done; internal set => done = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        /// <summary>Position is the parent's position plus localPosition (rotation and scale aside).</summary>
        public Vector3 position
        {
            get => (parentTransform == null ? Vector3.zero : parentTransform.position) + localPosition;
            set => localPosition = value - (parentTransform == null ? Vector3.zero : parentTransform.position);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
                gameObject.sceneName = p.gameObject.sceneName;
            }
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Adds the vector straight to localPosition, ignoring rotation; Unity's Translate moves
        /// along the object's own rotated axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
