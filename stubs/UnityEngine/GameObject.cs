// Stand-in for Unity's GameObject: components, active state, tags, layers, SendMessage and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keptOnLoad;
        internal bool active = true;

        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here. Unity reports an error when a tag is set that is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>Lives in the active scene, or outside it while the host builds a prefab.</summary>
        public GameObject(string name) : this(name, !Engine.BuildingPrefab) { }

        public GameObject() : this("New Game Object") { }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            Engine.Attach(this, new Transform());
            if (addToScene) Engine.AddToScene(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !inScene || !active) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<Behaviour> before = Engine.LiveBehaviours(this);
            active = value;
            Engine.ActiveChanged(this, before);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, true);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool root)
        {
            // The root's components are collected even when includeInactive is false and the root
            // is inactive. Unity returns only components on active objects, so an inactive root
            // gives none.
            if (!root && !includeInactive && !go.activeSelf) return;
            found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, found, false);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }

        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

        /// <summary>An active scene object by name, or by a path of names such as "Standalone/Profile/Username".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = path.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == path[i];
                }
                if (match && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
