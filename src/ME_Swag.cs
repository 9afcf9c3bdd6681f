/*
 * Swings the local yaw between MinAngle and MaxAngle: it picks a random target, turns toward it at
 * Speed degrees per second, and picks a new one once the expected travel time runs out.
 */
using UnityEngine;

public class ME_Swag : MonoBehaviour
{
	public float MinAngle;

	public float MaxAngle;

	public float Speed;

	private Vector3 CurrentRot;

	private float TargetRot;

	private float MoveTime;

	private void Start()
	{
	}

	private void Update()
	{
		MoveTime -= Time.deltaTime;
		if (MoveTime <= 0f)
		{
			TargetRot = Random.Range(MinAngle, MaxAngle);
			// MoveTime is the time needed to reach the target: from 10° to 40° at Speed 15 it is 2
			// seconds.
			MoveTime = Mathf.Abs(Mathf.DeltaAngle(CurrentRot.y, TargetRot)) / Speed;
		}
		CurrentRot.y = Mathf.MoveTowardsAngle(CurrentRot.y, TargetRot, Speed * Time.deltaTime);
		// Only y is ever set, so local x and z rotation are always written as zero.
		transform.localEulerAngles = CurrentRot;
	}

	private void OnEnable()
	{
		CurrentRot.y = Random.Range(MinAngle, MaxAngle);
		TargetRot = Random.Range(MinAngle, MaxAngle);
		MoveTime = Mathf.Abs(Mathf.DeltaAngle(CurrentRot.y, TargetRot)) / Speed;
	}
}
