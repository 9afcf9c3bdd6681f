/*
 * Makes this object chase the object tagged Player on each LateUpdate. It looks the target up
 * again whenever the reference is null and snaps to it on the first find.
 */
using UnityEngine;

public class CameraBase : MonoBehaviour
{
    public ShipRoot target;

    public float Speed;

    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (target == null)
        {
            GameObject new_player = GameObject.FindGameObjectWithTag("Player");
            if (new_player != null)
            {
                target = new_player.GetComponent<ShipRoot>();

                transform.localPosition = target.GetPosition ();
            }
        }

        if (target != null && target.gameObject.activeSelf)
        {
            Vector3 distantion_vect = target.GetPosition() - transform.localPosition;
            // Snaps instead of moving when the ship is in warp or more than 70 units away (squared
            // distance over 4900). Otherwise it moves at most Speed × deltaTime units per frame.
            if (target.CurrentState == ShipRoot.ShipStates.InWarp || distantion_vect.sqrMagnitude > 70f * 70f)
            {
                transform.localPosition = target.GetPosition ();
            }
            else
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, target.GetPosition(), Speed * Time.deltaTime);
            }
        }
    }
}
