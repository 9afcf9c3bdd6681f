// Stand-in for UnityEngine.Animation: plays its clip in scaled time and sends the clip's events to its GameObject.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        bool m_Playing;
        float m_Time;

        public bool isPlaying { get { return m_Playing; } }

        public bool Play()
        {
            if (clip == null)
                return false;
            m_Playing = true;
            m_Time = 0f;
            return true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }

        /// <summary>
        /// Only time and events move here: none of the clip's curves are applied to the object,
        /// unlike Unity.
        /// </summary>
        void Update()
        {
            if (!m_Playing)
                return;
            AnimationClip playing = clip;
            float from = m_Time;
            m_Time += Time.deltaTime;
            bool end = m_Time >= playing.length;
            if (end)
                m_Playing = false;
            foreach (AnimationEvent e in playing.events)
                if (e.time >= from && (e.time < m_Time || end))
                    gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
        }
    }
}
