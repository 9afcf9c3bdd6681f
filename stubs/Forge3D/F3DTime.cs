// Stand-in for Forge3D's F3DTime: timers on scaled time, run by a MonoBehaviour made on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// Each due timer fires at most once a frame; next grows by delay, so missed calls follow on
    /// later frames. Count zero fires once.
    /// </summary>
    public class F3DTime : MonoBehaviour
    {
        class Timer
        {
            public float delay;
            public int count;
            public Action action;
            public float next;
        }

        static F3DTime instance = null;

        List<Timer> timers = new List<Timer>();

        public static F3DTime time
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("F3DTime");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<F3DTime>();
                }
                return instance;
            }
        }

        /// <summary>Calls action count times, delay scaled seconds apart, the first after delay.</summary>
        public void AddTimer(float delay, int count, Action action)
        {
            Timer t = new Timer();
            t.delay = delay;
            t.count = count;
            t.action = action;
            t.next = Time.time + delay;
            timers.Add(t);
        }

        void Update()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (Time.time < t.next)
                    continue;
                t.next += t.delay;
                if (--t.count <= 0)
                    timers.Remove(t);
                t.action();
            }
        }
    }
}
