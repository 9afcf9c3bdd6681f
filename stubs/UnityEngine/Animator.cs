// Stand-in for UnityEngine.Animator: a component the scripts only look up.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
