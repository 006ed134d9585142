// Stand-in for UnityEngine.GameObject: active state, layer, components (also looked up by interface).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool activeInHierarchyFlag = true;
        internal bool destroying;
        Transform transformRef;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transformRef = rect ? new RectTransform() : new Transform();
            Engine.Register(this);
            Attach(transformRef);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return transformRef; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeInHierarchyFlag; } }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.RefreshHierarchy(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(Transform).IsAssignableFrom(typeof(T))) return (T)(Component)AddTransform(typeof(T));
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (destroyed || destroying) throw new InvalidOperationException("AddComponent on a destroyed GameObject " + name);
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Sync(c);   // Awake + OnEnable now if active in hierarchy, else deferred
            return c;
        }

        void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
            Engine.Register(c);
        }

        // Adding a RectTransform replaces the plain Transform (keeping parent, children, local values).
        Transform AddTransform(Type type)
        {
            if (type != typeof(RectTransform) || transformRef is RectTransform) return transformRef;
            var old = transformRef;
            var rt = new RectTransform();
            rt.CopyFrom(old);
            rt.gameObjectRef = this;
            components[components.IndexOf(old)] = rt;
            Engine.Register(rt);
            old.destroyed = true;
            transformRef = rt;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(transformRef, false, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transformRef, includeInactive, list, false);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list, bool firstOnly)
        {
            var go = t.gameObject;
            if (!includeInactive && !go.activeInHierarchyFlag) return;
            foreach (var c in go.components)
            {
                if (c is T x && !c.destroyed)
                {
                    list.Add(x);
                    if (firstOnly) return;
                }
            }
            foreach (var child in t.children)
            {
                Collect(child, includeInactive, list, firstOnly);
                if (firstOnly && list.Count > 0) return;
            }
        }

        /// <summary>
        /// Components are returned whatever the objects' active state, while Unity's
        /// GetComponentInParent without includeInactive passes over inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transformRef; t != null; t = t.parentRef)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }
}
