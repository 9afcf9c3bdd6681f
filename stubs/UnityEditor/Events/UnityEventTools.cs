// Stand-in for UnityEditor.Events.UnityEventTools: wires persistent listeners as the inspector would.
using UnityEngine.Events;

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call)
        {
            unityEvent.AddPersistent(call, null);
        }

        /// <summary>A listener that takes the event's own argument (a dynamic one, in the inspector).</summary>
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call)
        {
            unityEvent.AddPersistent(call, null);
        }

        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            unityEvent.AddPersistent(call, new object[] { argument });
        }
    }
}
