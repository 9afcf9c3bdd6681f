// Stand-in for UnityEngine.WaitForSeconds: a coroutine wait in scaled seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
