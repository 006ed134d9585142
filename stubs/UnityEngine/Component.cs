// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (coroutines, InvokeRepeating).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;
        // Lifecycle state driven by Engine: Awake sent, OnEnable sent (and no OnDisable since), Start sent.
        internal bool awoken, enableSent, started;
        internal Engine.Messages messages;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }

        public override string name
        {
            get { return gameObjectRef == null ? base.name : gameObjectRef.name; }
            set { if (gameObjectRef == null) base.name = value; else gameObjectRef.name = value; }
        }

        // Whether OnEnable/Update apply; only Behaviours can be switched off.
        internal virtual bool EnabledForMessages { get { return true; } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (awoken) Engine.Sync(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy; } }

        internal override bool EnabledForMessages { get { return enabledFlag; } }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once to its first yield. On an inactive GameObject Unity refuses (error, null).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (destroyed || gameObjectRef == null || !gameObjectRef.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine, null); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(this, null, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

        /// <summary>
        /// A repeatRate of 0 or less is accepted here and runs the method once, while Unity rejects
        /// rates at or below 0.00001 with an exception.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.InvokeRepeating(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this); }
    }
}
