// Stand-in for UnityEngine.Camera: a perspective camera (60 degrees vertical) onto the whole screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed here, while Unity's fieldOfView is settable and only defaults to 60.
        /// </summary>
        const float FieldOfView = 60f;
        static List<Camera> s_Enabled = new List<Camera>();

        public int cullingMask = -1;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_Enabled)
                    if (c.gameObject.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        void OnEnable()
        {
            s_Enabled.Add(this);
        }

        void OnDisable()
        {
            s_Enabled.Remove(this);
        }

        /// <summary>
        /// Empty, so nothing is ever drawn, not even into targetTexture, unlike Unity.
        /// </summary>
        public void Render()
        {
        }

        static float TanHalf { get { return (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad); } }

        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Pixels x and y, and z the depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float sx = v.x / (v.z * TanHalf * Aspect), sy = v.y / (v.z * TanHalf);
            return new Vector3((sx * 0.5f + 0.5f) * Screen.width, (sy * 0.5f + 0.5f) * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Vector3 dir = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}
