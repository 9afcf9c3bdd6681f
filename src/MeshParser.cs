/*
 * On start, collects the indices of vertices whose world-space normals point up or level (dot with
 * world up ≥ 0). Every instance shares the static MeshCache and checks it first, skipping any mesh
 * found in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshParser : MonoBehaviour
{
    private MeshFilter filter;

    private static Dictionary<Mesh, int> MeshCache = new Dictionary<Mesh, int>();

    void Start()
    {
        filter = GetComponent<MeshFilter>();
        Parse();
    }

    void Update()
    {

    }

    void Parse()
    {
        if (MeshCache.ContainsKey(filter.mesh))
        {
            return;
        }

        var mesh = filter.mesh;

        var l2w = transform.localToWorldMatrix;

        List<int> visible = new List<int>();

        List<Vector3> normals = new List<Vector3>();
        List<Vector3> vertices = new List<Vector3>();

        mesh.GetNormals(normals);
        mesh.GetVertices(vertices);

        for (var i = 0; i < mesh.vertexCount; ++i)
        {
            var normal = normals[i];
            var positionLocal = vertices[i];

            // MultiplyVector applies only rotation and scale, so the object's position does not
            // shift the normal.
            var dir = l2w.MultiplyVector(normal);
          
            if (Vector3.Dot(dir, Vector3.up) >= 0)
            {
                visible.Add(i);
            }
        }
    }
}
