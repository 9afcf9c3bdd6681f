// Stand-in for EZ Camera Shake's CameraShakeInstance: holds one shake's settings.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        internal float magnitude;
        internal float roughness;
        internal float fadeInTime;
        internal float fadeOutTime;
        internal Vector3 positionInfluence;
        internal Vector3 rotationInfluence;

        public bool DeleteOnInactive;

        internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, Vector3 positionInfluence, Vector3 rotationInfluence)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.fadeInTime = fadeInTime;
            this.positionInfluence = positionInfluence;
            this.rotationInfluence = rotationInfluence;
        }

        /// <summary>
        /// In this stub the call only stores the time. The library's instance also ends its sustain
        /// and begins fading the shake out.
        /// </summary>
        public void StartFadeOut(float fadeOutTime)
        {
            this.fadeOutTime = fadeOutTime;
        }
    }
}
