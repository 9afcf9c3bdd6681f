// Stand-in for UnityEngine.Events.UnityAction and UnityAction<T0>: the listener delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
