// Stand-in for UnityEngine.Events.UnityEventBase: holds the persistent listeners (target object and method) an inspector would set.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal sealed class PersistentCall
        {
            public Object target;
            public MethodInfo method;
            public object[] arguments;
        }

        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        internal void AddPersistent(Delegate call, object[] arguments)
        {
            Object target = call.Target as Object;
            if (ReferenceEquals(target, null))
                throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object.");
            persistentCalls.Add(new PersistentCall { target = target, method = call.Method, arguments = arguments });
        }

        /// <summary>
        /// Persistent listeners run before runtime ones; those of destroyed targets are skipped. A
        /// listener with a parameter and no argument of its own gets the event's (dynamic) arguments.
        /// </summary>
        protected void InvokePersistent(object[] dynamicArguments = null)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
                if (call.target != null)
                    call.method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null,
                        call.arguments ?? (call.method.GetParameters().Length == 0 ? null : dynamicArguments), null);
        }
    }
}
