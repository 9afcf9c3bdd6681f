using UnityEngine;

/// <summary>
/// An escort ship flying in formation: while enabled it closes on its Anchor (a point on the leader
/// ship) and turns to the leader's heading. Its EscortShip attaches it to the player's ship while
/// it is in the fleet; in warp the leader parents it to the anchor and switches it off
/// (ShipRoot.SetState).
/// </summary>
public class ME_EscortShipsFollow : MonoBehaviour
{
    // Fraction of the gap to the anchor closed per second.
    public float FollowSharpness = 3f;

    [HideInInspector]
    public Transform Anchor;
    [HideInInspector]
    public ShipMoving Leader;

    public void Setup(Transform anchor, ShipMoving leader)
    {
        Anchor = anchor;
        Leader = leader;
    }

    void Update()
    {
        if (Anchor == null)
        {
            return;
        }

        float k = Mathf.Clamp(FollowSharpness * Time.deltaTime, 0f, 1f);
        transform.position = Vector3.Lerp(transform.position, Anchor.position, k);
        Quaternion heading = Leader ? Leader.transform.rotation : Anchor.rotation;
        transform.rotation = Quaternion.Slerp(transform.rotation, heading, k);
    }
}
