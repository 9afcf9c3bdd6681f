// Stand-in for the engine's player loop: the frame driver, lifecycle messages and messages sent by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Loop
    {
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static bool inFrame = false;
        static Dictionary<(Type, string, bool, Type), MethodInfo> methods = new Dictionary<(Type, string, bool, Type), MethodInfo>();

        /// <summary>Runs one frame of dt unscaled seconds.</summary>
        public static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.Advance(dt);
                RunStarts();
                // FixedUpdate runs exactly once per frame here, whatever dt is, while Unity runs
                // it zero or more times per frame at its fixed timestep.
                Each("FixedUpdate");
                Each("Update");
                foreach (Behaviour b in Snapshot())
                    if (b is MonoBehaviour mb && mb.coroutines.Count > 0 && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                        foreach (Coroutine co in mb.coroutines.ToArray())
                            Step(mb, co);
                Each("LateUpdate");
                while (pendingDestroy.Count > 0)
                {
                    Object[] list = pendingDestroy.ToArray();
                    pendingDestroy.Clear();
                    foreach (Object o in list)
                        Object.DestroyImmediate(o);
                }
            }
            finally
            {
                inFrame = false;
            }
            SceneManagement.SceneManager.LoadPending();
            gameObjects.RemoveAll(g => g.m_Destroyed);
            components.RemoveAll(c => c.m_Destroyed);
        }

        static List<Behaviour> Snapshot()
        {
            List<Behaviour> list = new List<Behaviour>(components.Count);
            foreach (Component c in components)
                if (c is Behaviour b)
                    list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Behaviour b in Snapshot())
                {
                    if (b.started || !b.awoken || !b.isActiveAndEnabled)
                        continue;
                    b.started = true;
                    any = true;
                    Call(b, "Start");
                }
            }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Snapshot())
                if (b.started && b.isActiveAndEnabled)
                    Call(b, message);
        }

        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            if (co.done || Time.frameCount < co.resumeFrame || Time.time < co.resumeAt)
                return;
            try
            {
                if (co.routine.MoveNext())
                {
                    // Any yielded value other than WaitForSeconds, including a nested Coroutine,
                    // resumes on the next frame, while in Unity yielding a Coroutine waits until
                    // that coroutine finishes.
                    WaitForSeconds wait = co.routine.Current as WaitForSeconds;
                    co.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
                    co.resumeFrame = Time.frameCount + 1;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            co.done = true;
            mb.coroutines.Remove(co);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the hierarchy under root as its active and enabled states now require.</summary>
        internal static void Refresh(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            root.transform.CollectHierarchy(all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.m_Destroyed)
                        continue;
                    if (!go.activeInHierarchy)
                    {
                        Disable(b);
                        if (b is MonoBehaviour mb)
                            mb.coroutines.Clear();
                        continue;
                    }
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (b.enabled && !b.onEnableSent && go.activeInHierarchy && !b.m_Destroyed)
                    {
                        b.onEnableSent = true;
                        Call(b, "OnEnable");
                    }
                    else if (!b.enabled)
                        Disable(b);
                }
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnableSent)
                return;
            b.onEnableSent = false;
            Call(b, "OnDisable");
        }

        /// <summary>Calls a message method without arguments if the component declares it.</summary>
        internal static bool Call(Component target, string message)
        {
            MethodInfo m = Find(target.GetType(), message, false, null);
            if (m == null)
                return false;
            Invoke(m, target, null);
            return true;
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        /// <summary>Sends a named message to the scripts of one GameObject; true if any received it.</summary>
        internal static bool Send(GameObject go, string message, bool hasArg, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                    continue;
                MethodInfo m = Find(c.GetType(), message, hasArg, arg);
                if (m == null)
                    continue;
                received = true;
                Invoke(m, c, hasArg ? new object[] { arg } : null);
            }
            return received;
        }

        /// <summary>The most derived method of that name, any visibility, taking no argument or one that accepts arg.</summary>
        static MethodInfo Find(Type type, string name, bool hasArg, object arg)
        {
            var key = (type, name, hasArg, arg?.GetType());
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (!hasArg && ps.Length == 0)
                        found = m;
                    else if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                        found = m;
                    if (found != null)
                        break;
                }
            }
            methods[key] = found;
            return found;
        }
    }
}
