/*
 * At start, casts rays inward from random points on a sphere of ShootingRadius around this object
 * and stores the hits on ship meshes as blow points. Gizmos draw the sphere and each point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MeshShooting : MonoBehaviour
{
    public float ShootingRadius;
    public int cicles;

    List<Vector3> BlowPoints = new List<Vector3>();

    void Start()
    {
        PrepareCache();
    }

    void PrepareCache()
    {
        var hit = new RaycastHit();

        for (var i = 0; i < cicles; ++i)
        {
            var point = transform.position + UnityEngine.Random.onUnitSphere * ShootingRadius;
            var ray = new Ray(point, transform.position - point);
            // Only colliders on the ShipMeshes layer within 10000 units count; a miss adds
            // nothing, so the list can hold fewer than cicles points.
            if (Physics.Raycast(ray, out hit, 10000, LayerMask.GetMask("ShipMeshes")))
            {
                BlowPoints.Add(hit.point);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1f, 1f, 1f, 0.2f);
        Gizmos.DrawSphere(transform.position, ShootingRadius);

        Gizmos.color = Color.red;

        for (var i = 0; i < BlowPoints.Count; ++i)
        {
            Gizmos.DrawSphere(BlowPoints[i], 1);
        }
    }
}
