// Stand-in for UnityEngine.MonoBehaviour: the base of scripts; runs StartCoroutine routines after Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            coroutines.Add(co);
            Loop.Step(this, co);
            return co;
        }
    }
}
