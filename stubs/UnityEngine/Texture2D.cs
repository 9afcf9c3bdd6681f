// Stand-in for UnityEngine.Texture2D: a texture whose pixels are never really read or drawn.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = width;
            m_Height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public void Compress(bool highQuality)
        {
        }
    }
}
