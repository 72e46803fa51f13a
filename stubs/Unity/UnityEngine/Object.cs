/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour
 * and MonoBehaviour. The scene and the prefabs are not here, so an object or component that the scene
 * would hold is made when the code looks it up (GameObject.Find, Transform.Find, GetComponent).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Game objects form a tree through Transform parent links, with each GameObject's Transform
    /// kept as component 0. Activation, lookup in children, cloning and destruction all walk that
    /// tree, and scripts are reached only through Engine.
    /// </summary>
    public class Object
    {
        // Objects are numbered in the order they are made: game objects 1, 2, 3..., others -1, -2, -3...
        static int lastId;
        static int lastOtherId;
        int id;
        string objectName;
        internal bool destroyed;

        public Object()
        {
            id = newId();
        }

        int newId()
        {
            return this is GameObject ? ++lastId : --lastOtherId;
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return id;
        }

        internal Object copy()
        {
            Object clone = (Object)MemberwiseClone();
            clone.id = newId();
            return clone;
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject is taken here; Unity also clones a component along with its
            // object, which this cast rejects. The clone keeps localScale but not eulerAngles.
            // Component fields that point into the original tree are not redirected to the clone,
            // as they are in Unity.
            GameObject go = (GameObject)original;
            GameObject clone = go.cloneTree(null);
            clone.name = go.name + "(Clone)";
            return clone;
        }

        // The game destroys game objects only.
        public static void Destroy(Object obj)
        {
            // Unity destroys at the end of the frame and also accepts components. Here the tree is
            // marked destroyed at once, and a component throws at this cast.
            GameObject go = (GameObject)obj;
            if (go != null)
            {
                go.SetActive(false);
                go.transform.parent = null;
                go.destroyTree();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.startCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.call(this, methodName));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool inScene;
        internal string tag;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            if (inScene)
            {
                Engine.add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && inScene && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
            active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (before[i] != tree[i].activeInHierarchy)
                {
                    foreach (Component c in tree[i].components.ToArray())
                    {
                        // Unlike Unity, scripts whose enabled is false get the call as well.
                        if (c is MonoBehaviour)
                        {
                            Engine.call(c, value ? "OnEnable" : "OnDisable");
                        }
                    }
                }
            }
        }

        internal void collect(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (Transform child in transform)
            {
                child.gameObject.collect(tree);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return AddComponent<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                {
                    if (c is T && go.activeInHierarchy)
                    {
                        return (T)c;
                    }
                }
            }
            // Where no active object in the tree has one, a new one is added to this object; Unity
            // returns null.
            return AddComponent<T>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            attach(c);
            return c;
        }

        void attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.awake((MonoBehaviour)c);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Engine.call(c, methodName, value);
                }
            }
        }

        internal GameObject cloneTree(Transform parent)
        {
            GameObject clone = new GameObject(name, true);
            clone.active = active;
            clone.tag = tag;
            clone.transform.localScale = transform.localScale;
            clone.transform.parent = parent;
            foreach (Component c in components.GetRange(1, components.Count - 1))
            {
                clone.attach((Component)c.copy());
            }
            foreach (Transform child in transform)
            {
                child.gameObject.cloneTree(clone.transform);
            }
            return clone;
        }

        internal void destroyTree()
        {
            foreach (Transform child in transform)
            {
                child.gameObject.destroyTree();
            }
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            Engine.remove(this);
        }

        // An active object of that name; null where all of that name are hidden; where there is none
        // at all, the object the scene would hold.
        public static GameObject Find(string name)
        {
            List<GameObject> named = Engine.objects.FindAll(go => go.name == name);
            if (named.Count == 0)
            {
                return new GameObject(name);
            }
            return named.Find(go => go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        // The direct child of that name; where there is none, the child the scene would hold.
        public Transform Find(string name)
        {
            foreach (Transform child in children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            GameObject go = new GameObject(name, gameObject.inScene);
            go.transform.parent = this;
            return go.transform;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
