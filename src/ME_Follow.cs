using UnityEngine;

/// <summary>
/// Root of a movement handler: sits on Target's position every frame, turning at RotationSpeed
/// degrees per second so the handlers under it circle the target. Idle while Target is null.
/// </summary>
public class ME_Follow : MonoBehaviour
{
    public Transform Target;
    public float RotationSpeed;

    void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }
        transform.position = Target.position;
        if (RotationSpeed != 0f)
        {
            transform.Rotate(0f, RotationSpeed * Time.deltaTime, 0f);
        }
    }
}
