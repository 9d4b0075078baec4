// Stand-in for the Unity engine: the scene, the frame loop (Awake, OnEnable, Start, FixedUpdate, trigger
// messages, Update, coroutines, LateUpdate, Destroy at the end of the frame) and the message calls. The host drives it with Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> s_touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // Makes a root object a prefab held by the scene builder: it is no part of the scene until instantiated.
        public static GameObject MakePrefab(GameObject go)
        {
            go.m_isAsset = true;
            return go;
        }

        // Unloads the scene (its objects are disabled and destroyed), so that a new one can be built in
        // the same process.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.Where(o => !o.m_destroyed && o.transform.parent == null).ToArray())
            {
                DestroyNow(go);
            }
            s_objects.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_touching.Clear();
            Time.Reset();
            Input.EndFrame();
            Input.EndFrame();
        }

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_objects.Where(go => !go.m_destroyed && !go.IsAsset).ToArray();
        }

        // Runs one frame.
        public static void Tick()
        {
            // Bodies step and FixedUpdate runs exactly once per Tick, and bodies move before
            // FixedUpdate; Unity may run FixedUpdate zero or more times a frame and runs it before
            // its physics step.
            Time.Advance();
            Behaviour[] all = LiveBehaviours();
            foreach (Behaviour b in all)
            {
                if (b is Rigidbody2D body && Running(b))
                {
                    body.Step(Time.fixedDeltaTime);
                }
            }
            ForEachRunning(all, "FixedUpdate");
            Triggers(all);
            foreach (Behaviour b in all)
            {
                if (b is MonoBehaviour mb && Running(mb) && !mb.m_started)
                {
                    mb.m_started = true;
                    object result = CallMessage(mb, "Start");
                    if (result is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            ForEachRunning(all, "Update");
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_wakeTime <= Time.time)
                {
                    Step(c);
                }
            }
            ForEachRunning(all, "LateUpdate");
            foreach (Event e in Input.Events())
            {
                Event.current = e;
                ForEachRunning(all, "OnGUI");
            }
            Event.current = null;
            foreach (KeyValuePair<Object, float> entry in s_destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    s_destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Input.EndFrame();
        }

        private static Behaviour[] LiveBehaviours()
        {
            return SceneObjects().SelectMany(go => go.m_components.OfType<Behaviour>()).ToArray();
        }

        private static bool Running(Behaviour b)
        {
            return !b.m_destroyed && b.m_enabled && b.m_gameObject.activeInHierarchy && !b.m_gameObject.IsAsset;
        }

        private static void ForEachRunning(Behaviour[] all, string message)
        {
            foreach (Behaviour b in all)
            {
                if (b is MonoBehaviour mb && Running(mb) && mb.m_started)
                {
                    CallMessage(mb, message);
                }
            }
        }

        // OnTriggerEnter2D and OnTriggerExit2D, with the other collider, to the behaviours of two box
        // colliders of different objects, one of them a trigger, when their boxes start or stop to overlap.
        private static void Triggers(Behaviour[] all)
        {
            // A pair in which either collider stopped running is dropped without an
            // OnTriggerExit2D message.
            s_touching.RemoveWhere(pair => !Running(pair.Item1) || !Running(pair.Item2));
            BoxCollider2D[] boxes = all.OfType<BoxCollider2D>().Where(Running).ToArray();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.m_gameObject == b.m_gameObject || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    bool touching = a.Overlaps(b);
                    if (touching ? s_touching.Add((a, b)) : s_touching.Remove((a, b)))
                    {
                        string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                        SendTrigger(a, message, b);
                        SendTrigger(b, message, a);
                    }
                }
            }
        }

        private static void SendTrigger(BoxCollider2D to, string message, BoxCollider2D other)
        {
            foreach (MonoBehaviour mb in to.m_gameObject.m_components.OfType<MonoBehaviour>().Where(Running).ToArray())
            {
                CallMessage(mb, message, other);
            }
        }

        // Calls a message method (any access; no parameters, or the other collider of a trigger message)
        // if the behaviour's class declares one; an exception is logged and the frame goes on, as in Unity.
        internal static object CallMessage(MonoBehaviour mb, string name, Collider2D other = null)
        {
            Type type = mb.GetType();
            Type[] parameters = other == null ? Type.EmptyTypes : new[] { typeof(Collider2D) };
            if (!s_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                }
                s_methods[(type, name)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, other == null ? null : new object[] { other });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Calls Awake, OnEnable and OnDisable for the behaviours under go whose state changed.
        internal static void RefreshActivation(GameObject go)
        {
            if (go == null || go.IsAsset)
            {
                return;
            }
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
            {
                bool active = b.m_gameObject.activeInHierarchy;
                if (active && !b.m_awoken)
                {
                    b.m_awoken = true;
                    if (b is MonoBehaviour awake)
                    {
                        CallMessage(awake, "Awake");
                    }
                }
                bool on = active && b.m_enabled && !b.m_destroyed;
                // Awake needs only an active object, not an enabled behaviour; OnEnable and
                // OnDisable wait until Awake has run.
                if (on != b.m_onEnableCalled && b.m_awoken)
                {
                    b.m_onEnableCalled = on;
                    if (b is MonoBehaviour mb)
                    {
                        if (!active)
                        {
                            // Coroutines stop only when the object goes inactive, not when the
                            // behaviour alone is disabled.
                            s_coroutines.RemoveAll(c => c.m_owner == mb);
                        }
                        CallMessage(mb, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float time)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            // Destroying a Transform is silently ignored here, whereas Unity logs an error.
            if (component is Transform)
            {
                return;
            }
            if (go != null)
            {
                go.m_activeSelf = false;
                RefreshActivation(go);
                foreach (GameObject child in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
                {
                    foreach (Component c in child.m_components)
                    {
                        if (c is MonoBehaviour mb && mb.m_awoken)
                        {
                            CallMessage(mb, "OnDestroy");
                        }
                        c.m_destroyed = true;
                    }
                    child.m_destroyed = true;
                    s_objects.Remove(child);
                }
                Transform t = go.transform;
                if (t.m_parent != null)
                {
                    t.m_parent.m_children.Remove(t);
                }
            }
            else if (component != null)
            {
                component.m_destroyed = true;
                RefreshActivation(component.m_gameObject);
                if (component is MonoBehaviour mb && mb.m_awoken)
                {
                    CallMessage(mb, "OnDestroy");
                }
                component.m_gameObject.m_components.Remove(component);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine up to its next yield; a yielded enumerator runs inside it, as in Unity.
        private static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.m_stopped || c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy)
                {
                    Finish(c);
                    return;
                }
                if (c.m_waitFor != null && !c.m_waitFor.m_done)
                {
                    return;
                }
                c.m_waitFor = null;
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds wait)
                {
                    c.m_wakeTime = Time.time + wait.m_seconds;
                    return;
                }
                if (current is Coroutine inner)
                {
                    c.m_waitFor = inner;
                    c.m_wakeTime = 0f;
                    return;
                }
                if (current is IEnumerator nested)
                {
                    c.m_stack.Push(nested);
                    continue;
                }
                // Null or any other yielded value waits one frame, and the coroutine then resumes
                // after Update.
                c.m_wakeTime = 0f;
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_done = true;
            s_coroutines.Remove(c);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal float m_wakeTime;
        internal bool m_stopped;
        internal bool m_done;
        internal Coroutine m_waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
