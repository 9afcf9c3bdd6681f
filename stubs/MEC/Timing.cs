// Stand-in for MEC's Timing: a coroutine scheduler for IEnumerator<float>, run each frame by its own MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    /// <summary>
    /// Only two segments exist here, while MEC also offers FixedUpdate, LateUpdate and SlowUpdate,
    /// so a coroutine cannot be run in any of those.
    /// </summary>
    public enum Segment
    {
        Update,
        RealtimeUpdate
    }

    public class Timing : MonoBehaviour
    {
        /// <summary>Yielded to resume on the next frame.</summary>
        public const float WaitForOneFrame = float.NegativeInfinity;

        class Routine
        {
            public int id;
            public IEnumerator<float> body;
            public Segment segment;
            public string tag;
            public GameObject owner;
            public bool hasOwner;
            public float resumeAt;
            public Routine waitingFor;
            public int frame = -1;
            public bool done;
        }

        static Timing instance = null;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<int, Routine> running = new Dictionary<int, Routine>();
        static Routine current = null;
        static Routine ended = new Routine { done = true };
        static int nextId = 1;

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            return Run(coroutine, Segment.Update, null, null);
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment)
        {
            return Run(coroutine, segment, null, null);
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag)
        {
            return Run(coroutine, Segment.Update, tag, null);
        }

        /// <summary>The coroutine is killed once gameObj is destroyed.</summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, GameObject gameObj)
        {
            return Run(coroutine, Segment.Update, null, gameObj);
        }

        public static int KillCoroutines(CoroutineHandle handle)
        {
            Routine r;
            if (!running.TryGetValue(handle.id, out r))
                return 0;
            End(r);
            return 1;
        }

        public static int KillCoroutines(string tag)
        {
            int count = 0;
            foreach (Routine r in routines.ToArray())
            {
                if (r.tag == tag)
                {
                    End(r);
                    count++;
                }
            }
            return count;
        }

        /// <summary>Yielded to resume once waitTime seconds of the coroutine's segment have passed.</summary>
        public static float WaitForSeconds(float waitTime)
        {
            return Now(current != null ? current.segment : Segment.Update) + waitTime;
        }

        /// <summary>Yielded to resume when the other coroutine ends; at once if it already has.</summary>
        public static float WaitUntilDone(CoroutineHandle otherCoroutine)
        {
            Routine other;
            if (!running.TryGetValue(otherCoroutine.id, out other))
                other = ended;
            current.waitingFor = other;
            return float.NaN;
        }

        internal static bool IsRunning(CoroutineHandle handle)
        {
            return running.ContainsKey(handle.id);
        }

        static CoroutineHandle Run(IEnumerator<float> body, Segment segment, string tag, GameObject owner)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Timing");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Timing>();
            }
            Routine r = new Routine();
            r.id = nextId++;
            r.body = body;
            r.segment = segment;
            r.tag = tag;
            r.owner = owner;
            r.hasOwner = !ReferenceEquals(owner, null);
            routines.Add(r);
            running[r.id] = r;
            Step(r);
            return new CoroutineHandle(r.id);
        }

        static float Now(Segment segment)
        {
            return segment == Segment.RealtimeUpdate ? Time.unscaledTime : Time.time;
        }

        static void End(Routine r)
        {
            r.done = true;
            routines.Remove(r);
            running.Remove(r.id);
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        static void Step(Routine r)
        {
            Routine caller = current;
            current = r;
            r.frame = Time.frameCount;
            try
            {
                while (true)
                {
                    bool more;
                    try
                    {
                        more = r.body.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        more = false;
                    }
                    if (r.done)
                        return;
                    if (!more)
                    {
                        End(r);
                        return;
                    }
                    float wait = r.body.Current;
                    if (float.IsNaN(wait) && r.waitingFor != null)
                    {
                        if (!r.waitingFor.done)
                            return;
                        r.waitingFor = null;
                        continue;
                    }
                    r.resumeAt = wait;
                    return;
                }
            }
            finally
            {
                current = caller;
            }
        }

        /// <summary>Steps the coroutine if it is due; true if it ran.</summary>
        static bool Advance(Routine r, int frame)
        {
            if (r.done || r.frame == frame)
                return false;
            if (r.hasOwner && r.owner == null)
            {
                End(r);
                return false;
            }
            if (r.waitingFor != null)
            {
                if (!r.waitingFor.done)
                    return false;
                r.waitingFor = null;
            }
            else if (Now(r.segment) < r.resumeAt)
            {
                return false;
            }
            Step(r);
            return true;
        }

        void Update()
        {
            int frame = Time.frameCount;
            Routine[] pass = routines.ToArray();
            foreach (Routine r in pass)
                Advance(r, frame);
            // A coroutine whose awaited one ended later in this pass resumes in this frame too.
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Routine r in pass)
                    if (r.waitingFor != null && r.waitingFor.done && Advance(r, frame))
                        any = true;
            }
        }
    }

    public struct CoroutineHandle
    {
        internal int id;

        internal CoroutineHandle(int id)
        {
            this.id = id;
        }

        /// <summary>True for any handle RunCoroutine gave, running or not.</summary>
        public bool IsValid
        {
            get { return id != 0; }
        }

        public bool IsRunning
        {
            get { return Timing.IsRunning(this); }
        }
    }
}
