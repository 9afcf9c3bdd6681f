// Stand-in for UnityEngine.MeshRenderer: holds the material a mesh is drawn with.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }
}
