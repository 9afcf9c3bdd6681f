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

        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            unityEvent.AddPersistent(call, new object[] { argument });
        }
    }
}
