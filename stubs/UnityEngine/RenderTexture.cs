// Stand-in for UnityEngine.RenderTexture: a render target that is created and released.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        bool m_Created;

        public static RenderTexture active { get; set; } = null;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// This only sets a flag and returns true, while Unity allocates the texture on the GPU.
        /// </summary>
        public bool Create()
        {
            m_Created = true;
            return true;
        }

        public bool IsCreated()
        {
            return m_Created;
        }

        public void Release()
        {
            m_Created = false;
        }
    }
}
