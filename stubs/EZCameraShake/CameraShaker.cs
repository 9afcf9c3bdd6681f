// Stand-in for EZ Camera Shake's CameraShaker: keeps the shakes asked for; the camera is not moved.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        static CameraShaker instance = null;

        List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();

        /// <summary>The scene's shaker, or one made on first use.</summary>
        public static CameraShaker Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameObject("CameraShaker").AddComponent<CameraShaker>();
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, Vector3.one, Vector3.one);
            shake.StartFadeOut(fadeOutTime);
            // In this stub shakes are only ever added. The library updates them each frame and
            // removes inactive ones that have DeleteOnInactive set.
            shakes.Add(shake);
            return shake;
        }

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime, Vector3 posInfluence, Vector3 rotInfluence)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, posInfluence, rotInfluence);
            shakes.Add(shake);
            return shake;
        }
    }
}
