using UnityEngine;

/// <summary>
/// The jump handler of ME_ShipJump, placed under the ME_Follow root: a jump lands at a random point
/// within Radius of it on the flight plane.
/// </summary>
public class ME_Jump : MonoBehaviour
{
    public float Radius = 10f;

    public Vector3 GetJumpPosition()
    {
        Vector2 offset = Random.insideUnitCircle * Radius;
        return transform.position + new Vector3(offset.x, 0f, offset.y);
    }
}
