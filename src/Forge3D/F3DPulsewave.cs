using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// The visual ring of an ability wave: grows from StartScale to EndScale over Duration, times
    /// ScaleModif (the ability level and wave size); the wave's damage is dealt by its launcher.
    /// </summary>
    public class F3DPulsewave : MonoBehaviour, IFastPoolItem
    {
        public float StartScale = 0.1f;
        public float EndScale = 1f;
        public float Duration = 1f;

        public float ScaleModif = 1f;

        private float age;

        private void Update()
        {
            age += Time.deltaTime;
            float t = Duration > 0f ? Mathf.Clamp(age / Duration, 0f, 1f) : 1f;
            transform.localScale = Vector3.one * (Mathf.Lerp(StartScale, EndScale, t) * ScaleModif);
        }

        public void OnFastInstantiate(FastPool pool)
        {
            age = 0f;
            ScaleModif = 1f;
            transform.localScale = Vector3.one * (StartScale * ScaleModif);
        }

        public void OnFastDestroy()
        {
        }
    }
}
