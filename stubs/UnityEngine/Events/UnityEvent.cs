// Stand-in for UnityEngine.Events.UnityEvent: a parameterless event with runtime and persistent listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unlike Unity, whose RemoveAllListeners is on UnityEventBase, this event cannot clear its
    /// listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_Calls.RemoveAll(c => c == call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in m_Calls.ToArray())
                call();
        }
    }
}
