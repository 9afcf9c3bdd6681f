// Stand-in for UnityEngine.Mesh: holds vertices and normals.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        /// <summary>
        /// Shares its array, unlike Unity, which returns a copy.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];

        public int vertexCount { get { return vertices.Length; } }

        public void GetVertices(List<Vector3> vertices)
        {
            vertices.Clear();
            vertices.AddRange(this.vertices);
        }

        public void GetNormals(List<Vector3> normals)
        {
            normals.Clear();
            normals.AddRange(this.normals);
        }
    }
}
