/*
 * Abstract movement contract for ships: subclasses accept target, root, direction and moving
 * setup, and implement stun and full stop.
 */
using UnityEngine;
public abstract class ShipMovementController : MonoBehaviour
{
	public abstract void SetTarget(Transform t);
    public abstract ShipMovingSetup GetMovingSetup();
    public abstract void SetMovingSetup(ShipMovingSetup s);
    public abstract void SetOnVectorDirection(Vector3 dir);
    public abstract void SetRoot(ShipRoot r);
    public abstract void Stun(float duration);
	public abstract void FullStop();
}
