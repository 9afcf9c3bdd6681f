// Stand-in for UnityEngine.ParticleSystem: plays until stopped; the emission and shape modules are structs over the system.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] Burst[] m_Bursts = new Burst[0];
        [SerializeField] Vector3 m_ShapeScale = Vector3.one;
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                ps.m_Playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in Systems(true))
                ps.m_Playing = false;
        }

        /// <summary>
        /// Emit has an empty body in this stub, so no particles appear, unlike Unity, which emits
        /// count particles at once.
        /// </summary>
        public void Emit(int count)
        {
        }

        /// <summary>
        /// Here IsAlive reports only whether a system is marked playing, whereas Unity also counts
        /// systems that still have live particles after Stop.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (ps.m_Playing)
                    return true;
            return false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        [Serializable]
        public struct Burst
        {
            public float time;
            public short minCount, maxCount;

            public Burst(float time, short minCount, short maxCount)
            {
                this.time = time;
                this.minCount = minCount;
                this.maxCount = maxCount;
            }
        }

        public struct EmissionModule
        {
            ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public int burstCount { get { return m_System.m_Bursts.Length; } }

            public int GetBursts(Burst[] bursts)
            {
                int n = Math.Min(bursts.Length, m_System.m_Bursts.Length);
                Array.Copy(m_System.m_Bursts, bursts, n);
                return n;
            }

            public void SetBursts(Burst[] bursts)
            {
                m_System.m_Bursts = (Burst[])bursts.Clone();
            }
        }

        public struct ShapeModule
        {
            ParticleSystem m_System;

            internal ShapeModule(ParticleSystem system)
            {
                m_System = system;
            }

            public Vector3 scale
            {
                set { m_System.m_ShapeScale = value; }
            }
        }
    }
}
