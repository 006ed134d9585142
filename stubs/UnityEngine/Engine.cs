// Stand-in for the Unity player loop: the live registry, script messages found by name, activation,
// Destroy, coroutines, InvokeRepeating and one frame. Internal; Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Messages
        {
            /// <summary>
            /// Only these six messages are looked up, so LateUpdate, FixedUpdate and the other
            /// messages Unity sends never run under this stub.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy;
        }

        sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double next;
            public float rate;
            public bool cancelled;
        }

        enum Phase { None, Start, Update, Coroutines, Invokes, EndOfFrame }

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Messages noMessages = new Messages();
        static Phase phase = Phase.None;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const double TimeEpsilon = 1e-5;

        // ---- registry and messages ----

        internal static void Register(GameObject go) { gameObjects.Add(go); }

        internal static void Register(Component c)
        {
            components.Add(c);
            c.messages = MessagesFor(c.GetType());
            if (c is MonoBehaviour mb && c.messages.Update != null) updaters.Add(mb);
        }

        static Messages MessagesFor(Type type)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(type)) return noMessages;
            Messages m;
            if (messageCache.TryGetValue(type, out m)) return m;
            m = new Messages
            {
                Awake = FindMethod(type, "Awake"), OnEnable = FindMethod(type, "OnEnable"), Start = FindMethod(type, "Start"),
                Update = FindMethod(type, "Update"), OnDisable = FindMethod(type, "OnDisable"), OnDestroy = FindMethod(type, "OnDestroy"),
            };
            messageCache[type] = m;
            return m;
        }

        // First parameterless instance method of that name walking up from the concrete type.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var mi = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (mi != null) return mi;
            }
            return null;
        }

        static object Call(Component c, MethodInfo m)
        {
            if (m == null) return null;
            // Messages are invoked with DoNotWrapExceptions, so a throwing Awake, Start, Update or
            // OnDestroy escapes to the caller and, inside Frame, skips the rest of that frame.
            // Unity logs the exception and goes on with the other scripts.
            return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Compact()
        {
            gameObjects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            updaters.RemoveAll(c => c.destroyed);
        }

        // ---- activation ----

        // Brings one component's messages in line with its GameObject's state: Awake (once, when active
        // in hierarchy), then OnEnable/OnDisable as active-and-enabled changes.
        internal static void Sync(Component c)
        {
            var go = c.gameObjectRef;
            if (c.destroyed || go == null) return;
            if (go.activeInHierarchyFlag && !c.awoken)
            {
                c.awoken = true;
                Call(c, c.messages.Awake);
                if (c.destroyed) return;
            }
            bool want = go.activeInHierarchyFlag && c.awoken && c.EnabledForMessages;
            if (want && !c.enableSent)
            {
                c.enableSent = true;
                if (!c.started && c is MonoBehaviour mb) pendingStarts.Add(mb);
                Call(c, c.messages.OnEnable);
            }
            else if (!want && c.enableSent)
            {
                c.enableSent = false;
                Call(c, c.messages.OnDisable);
            }
        }

        // After SetActive/SetParent: update activeInHierarchy of the whole subtree first, then send the
        // messages depth-first, children before their parent (a parent's OnEnable may store or read its
        // children), re-checking each object's state as we go.
        internal static void RefreshHierarchy(GameObject root)
        {
            var p = root.transform.parentRef;
            bool parentActive = p == null || p.gameObject.activeInHierarchyFlag;
            var changed = new List<GameObject>();
            UpdateActive(root, parentActive, changed);
            foreach (var go in changed)
            {
                if (go.destroyed) continue;
                foreach (var c in go.components.ToArray()) Sync(c);
                if (!go.activeInHierarchyFlag) StopCoroutines(go);
            }
        }

        static void UpdateActive(GameObject go, bool parentActive, List<GameObject> changed)
        {
            bool now = parentActive && go.activeSelfFlag && !go.destroying;
            bool isChanged = now != go.activeInHierarchyFlag;
            go.activeInHierarchyFlag = now;
            foreach (var child in go.transform.children) UpdateActive(child.gameObject, now, changed);
            if (isChanged) changed.Add(go);
        }

        // ---- destroy ----

        static void CollectSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (var child in t.children) CollectSubtree(child, list);
        }

        internal static void DestroyGameObject(GameObject root)
        {
            if (root.destroyed || root.destroying) return;
            var all = new List<GameObject>();
            CollectSubtree(root.transform, all);
            foreach (var go in all) { go.destroying = true; go.activeInHierarchyFlag = false; }
            foreach (var go in all)
            {
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && c.enableSent) { c.enableSent = false; Call(c, c.messages.OnDisable); }
                StopCoroutines(go);
            }
            foreach (var go in all)
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && c.awoken) Call(c, c.messages.OnDestroy);
            var parent = root.transform.parentRef;
            if (parent != null) parent.children.Remove(root.transform);
            root.transform.parentRef = null;
            all.Clear();
            CollectSubtree(root.transform, all);   // again: messages may have added children
            foreach (var go in all)
            {
                StopCoroutines(go);
                go.destroyed = true;
                go.activeInHierarchyFlag = false;
                foreach (var c in go.components) c.destroyed = true;
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Transform) throw new InvalidOperationException("Destroying the Transform component is not allowed; destroy the GameObject.");
            if (c.enableSent) { c.enableSent = false; Call(c, c.messages.OnDisable); }
            if (c is MonoBehaviour mb) StopCoroutines(mb, null, null);
            if (c.awoken && !c.destroyed) Call(c, c.messages.OnDestroy);
            c.destroyed = true;
            if (c.gameObjectRef != null) c.gameObjectRef.components.Remove(c);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine co)
        {
            co.wait = Coroutine.Wait.None;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                // An exception marks the coroutine done and is rethrown to whoever advanced it,
                // either StartCoroutine's caller or Frame. Unity logs it and carries on.
                try { more = top.MoveNext(); }
                catch { co.done = true; throw; }
                if (co.done) return;   // stopped from inside (StopCoroutine, deactivation, destroy)
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (yielded is Coroutine other)
                {
                    if (other.done) continue;
                    co.wait = Coroutine.Wait.Coroutine;
                    co.awaited = other;
                    return;
                }
                if (yielded is WaitForSeconds ws)
                {
                    co.wait = Coroutine.Wait.Seconds;
                    co.resumeTime = Time.timeD + ws.seconds;
                    co.resumeFrame = Time.frameCountI + 1;
                    return;
                }
                if (yielded is WaitForEndOfFrame)
                {
                    co.wait = Coroutine.Wait.EndOfFrame;
                    bool thisFrame = phase != Phase.None && phase != Phase.EndOfFrame;
                    co.resumeFrame = thisFrame ? Time.frameCountI : Time.frameCountI + 1;
                    return;
                }
                // Anything else, such as an AsyncOperation or WaitForFixedUpdate, waits exactly
                // one frame here. Unity waits until the operation completes or until the next
                // physics step.
                co.wait = Coroutine.Wait.Frame;   // null or anything else: next frame
                co.resumeFrame = Time.frameCountI + 1;
                return;
            }
        }

        // A coroutine that ends resumes the ones waiting for it at once.
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (var w in coroutines.ToArray())
                if (!w.done && w.wait == Coroutine.Wait.Coroutine && w.awaited == co) Advance(w);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine handle)
        {
            foreach (var co in coroutines)
            {
                if (co.done || !ReferenceEquals(co.owner, owner)) continue;
                if (routine != null && !ReferenceEquals(co.root, routine)) continue;
                if (handle != null && !ReferenceEquals(co, handle)) continue;
                co.done = true;
            }
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (var co in coroutines)
                if (!co.done && ReferenceEquals(co.owner.gameObjectRef, go)) co.done = true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            coroutines.RemoveAll(c => c.done);
            int frame = Time.frameCountI;
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool ready;
                switch (co.wait)
                {
                    case Coroutine.Wait.EndOfFrame: ready = endOfFrame && frame >= co.resumeFrame; break;
                    case Coroutine.Wait.Frame: ready = !endOfFrame && frame >= co.resumeFrame; break;
                    case Coroutine.Wait.Seconds: ready = !endOfFrame && frame >= co.resumeFrame && Time.timeD >= co.resumeTime - TimeEpsilon; break;
                    case Coroutine.Wait.Coroutine: ready = !endOfFrame && co.awaited.done; break;   // awaited one was stopped
                    default: ready = false; break;
                }
                if (ready) Advance(co);
            }
        }

        // ---- InvokeRepeating ----

        internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            var mi = FindMethod(owner.GetType(), methodName);
            if (mi == null) throw new MissingMethodException(owner.GetType().Name, methodName);
            invokes.Add(new InvokeTimer { owner = owner, method = mi, next = Time.timeD + time, rate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            foreach (var t in invokes)
                if (ReferenceEquals(t.owner, owner)) t.cancelled = true;
        }

        static void RunInvokes()
        {
            invokes.RemoveAll(t => t.cancelled || t.owner.destroyed);
            foreach (var t in invokes.ToArray())
            {
                while (!t.cancelled && !t.owner.destroyed && Time.timeD >= t.next - TimeEpsilon)
                {
                    if (t.owner.gameObjectRef.activeInHierarchy) Call(t.owner, t.method);
                    if (t.rate <= 0f) { t.cancelled = true; break; }
                    t.next += t.rate;
                }
            }
        }

        // ---- the frame ----

        internal static void Frame()
        {
            float frameDuration = Host.frameDuration;
            Time.deltaTimeF = frameDuration * Time.timeScaleF;
            Time.unscaledDeltaTimeF = frameDuration;
            Time.timeD += Time.deltaTimeF;
            Time.unscaledTimeD += frameDuration;
            Time.frameCountI++;
            try
            {
                Compact();
                phase = Phase.Start;
                while (pendingStarts.Count > 0)
                {
                    var batch = pendingStarts.ToArray();
                    pendingStarts.Clear();
                    foreach (var mb in batch)
                    {
                        // Not active-and-enabled any more: dropped; a later OnEnable queues it again.
                        if (mb.destroyed || mb.started || !mb.enableSent) continue;
                        mb.started = true;
                        if (Call(mb, mb.messages.Start) is IEnumerator routine) mb.StartCoroutine(routine);
                    }
                }
                phase = Phase.Update;
                foreach (var mb in updaters.ToArray())
                    if (!mb.destroyed && mb.started && mb.enableSent) Call(mb, mb.messages.Update);
                phase = Phase.Coroutines;
                ResumeCoroutines(false);
                phase = Phase.Invokes;
                RunInvokes();
                phase = Phase.EndOfFrame;
                ResumeCoroutines(true);
            }
            finally
            {
                phase = Phase.None;
            }
        }

        // Destroys every live root (messages sent as for Destroy) and clears all state.
        internal static void Reset()
        {
            Exception first = null;
            foreach (var go in gameObjects.ToArray())
            {
                if (go.destroyed || go.transform.parentRef != null) continue;
                try { DestroyGameObject(go); }
                catch (Exception e) { if (first == null) first = e; }
            }
            foreach (var go in gameObjects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            gameObjects.Clear();
            components.Clear();
            updaters.Clear();
            pendingStarts.Clear();
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
            invokes.Clear();
            phase = Phase.None;
            if (first != null) throw new InvalidOperationException("A message threw while Host.Reset destroyed the scene.", first);
        }
    }
}
