// Stand-in for UnityEngine.Object and ScriptableObject: names, Unity's "fake null" for destroyed
// objects, Destroy and FindObjectOfType.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        // Destroyed objects compare equal to null (and to each other), as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (!Alive(a) && !Alive(b)) return true;
            return false;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && !Alive(this);
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        // Immediate (Unity defers to the end of the frame): messages are sent at once.
        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject go) Engine.DestroyGameObject(go);
            else if (obj is Component c) Engine.DestroyComponent(c);
            else obj.destroyed = true;
        }

        // First live component (or GameObject) of type T on an active GameObject, in creation order.
        public static T FindObjectOfType<T>() where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                foreach (var go in Engine.gameObjects)
                    if (!go.destroyed && go.activeInHierarchy) return (T)(Object)go;
                return null;
            }
            foreach (var c in Engine.components)
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) return t;
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { name = GetType().Name; }
    }
}
