// Stand-in for UnityEngine.MeshFilter: holds the mesh of its object.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}
