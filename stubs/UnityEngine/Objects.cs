// Stand-in for the game engine (Unity), which cannot be had here: scene objects, components and
// coroutines, enough for the game's scripts to run. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        internal bool dying;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return Alive(a) == Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// This does nothing; no scene is ever unloaded here, so every object stays anyway.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original, Transform parent = null, bool instantiateInWorldSpace = false) where T : Object
        {
            GameObject prefab = original as GameObject;
            // Only prefab assets loaded from Resources can be cloned here, while Unity's
            // Instantiate copies any Object, including scene objects and components.
            if (prefab == null || prefab.prefab == null)
            {
                throw new NotSupportedException("only prefabs loaded from Resources can be instantiated");
            }
            return (T)(Object)Prefabs.Build(prefab, parent, instantiateInWorldSpace);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                Component c = go.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        // The parsed prefab file, set on an asset that Resources loaded; such an object is never in the scene.
        internal Newtonsoft.Json.Linq.JObject prefab;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                Engine.roots.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf || prefab != null)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return ReferenceEquals(parent, null) ? Engine.roots.Contains(this) : parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Activation runs Awake for behaviours not yet awoken, but it sends no OnEnable or
        /// OnDisable, which Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.AwakeTree(this);
            }
            else
            {
                Engine.StopInactiveCoroutines();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentQuietly(type);
            if (activeInHierarchy)
            {
                Engine.Awake(c);
            }
            return c;
        }

        internal Component AddComponentQuietly(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        /// <summary>
        /// Positions are plain sums of local positions, because the parent rotation and scale that
        /// Unity applies do not exist here.
        /// </summary>
        public Vector3 position
        {
            get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parentTransform = parent;
            if (ReferenceEquals(parent, null))
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.AwakeTree(gameObject);
        }

        internal void Detach()
        {
            if (ReferenceEquals(parentTransform, null))
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = ReferenceEquals(parentTransform, null) ? null : parentTransform.children;
            if (siblings == null)
            {
                Engine.roots.Remove(gameObject);
                Engine.roots.Add(gameObject);
                return;
            }
            siblings.Remove(this);
            siblings.Add(this);
        }

        /// <summary>
        /// The step is added to localPosition as given, while Unity first turns it by the object's
        /// own rotation (Space.Self).
        /// </summary>
        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this));
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
