using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stored vertex list together with its mesh.
/// </summary>
public class MeshPointsConfig : ScriptableObject
{
    public List<Vector3> vertecies_list; 
    public Mesh mesh;
}
