// Stand-in for UnityEngine.Texture: an image's size and wrap mode.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width, m_Height;

        public int width { get { return m_Width; } }

        public int height { get { return m_Height; } }

        public TextureWrapMode wrapMode { get; set; }
    }
}
