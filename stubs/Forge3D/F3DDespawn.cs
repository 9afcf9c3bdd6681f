// Stand-in for Forge3D's F3DDespawn: gives its pooled object back DespawnDelay scaled seconds after the delay is set.
using UnityEngine;

namespace Forge3D
{
    public class F3DDespawn : MonoBehaviour, IFastPoolItem
    {
        float delay;
        float left;
        bool counting;
        FastPool pool;

        /// <summary>Setting it starts the countdown; it runs only while the component is enabled.</summary>
        public float DespawnDelay
        {
            get { return delay; }
            set
            {
                delay = value;
                left = value;
                counting = true;
            }
        }

        void Update()
        {
            if (!counting)
                return;
            left -= Time.deltaTime;
            if (left > 0f)
                return;
            counting = false;
            if (pool != null)
                pool.FastDestroy(gameObject);
            else
                Destroy(gameObject);
        }

        public void OnFastInstantiate(FastPool pool)
        {
            this.pool = pool;
            counting = false;
        }

        public void OnFastDestroy()
        {
            counting = false;
        }
    }
}
