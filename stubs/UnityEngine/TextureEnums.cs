// Stand-in for UnityEngine.TextureFormat, RenderTextureFormat and TextureWrapMode.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}
