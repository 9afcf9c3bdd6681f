// Stand-in for UnityEngine.Coroutine: a routine started by StartCoroutine and the time it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
