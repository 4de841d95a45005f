// Stand-in for Unity's GameObject: components, tag, activation with Unity's Awake/OnEnable/OnDisable order, tag lookup and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, keepOnLoad;
        private bool m_Active = true;

        /// <summary>
        /// The default tag is an empty string in this stub, unlike Unity, where a new object is
        /// tagged "Untagged".
        /// </summary>
        public string tag = "";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("") { }
        public GameObject(string name) : this(name, true, null) { }

        internal GameObject(string name, bool active, Transform parent)
        {
            this.name = name;
            m_Active = active;
            transform = (Transform)Attach(typeof(Transform));
            if (parent != null) transform.Link(parent);
            Player.objects.Add(this);
            live = activeInHierarchy;
        }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Refresh(this);
        }

        // Brings the engine's view of the subtree in line with activeInHierarchy, waking or sleeping components as Unity does.
        internal static void Refresh(GameObject root)
        {
            var changed = new List<GameObject>();
            Collect(root, changed);
            foreach (GameObject go in changed)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (!go.live)
                    {
                        if (c.live) { c.live = false; c.OnLive(false, true); }
                        continue;
                    }
                    if (!c.awoken) { c.awoken = true; c.Awaken(); }
                    if (go.live && c.IsEnabled && !c.live) { c.live = true; c.OnLive(true, false); }
                }
            }
        }

        private static void Collect(GameObject go, List<GameObject> changed)
        {
            bool now = go.activeInHierarchy;
            if (now == go.live) return;
            go.live = now;
            changed.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, changed);
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b) Player.behaviours.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = Attach(type);
            if (live)
            {
                c.awoken = true;
                c.Awaken();
                if (live && c.IsEnabled && !c.live && !c.destroyed) { c.live = true; c.OnLive(true, false); }
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() != null) return t.GetComponent<T>();
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Gather(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Gather<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.destroyed || !includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Gather(child.gameObject, includeInactive, found);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method, public or private, on every script of this object; an active object without a receiver logs an error unless told not to.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    var method = Messages.Find(c.GetType(), methodName, value);
                    if (method == null) continue;
                    received = true;
                    Messages.Call(method, c, value);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("No receiver for " + methodName);
        }
    }
}
