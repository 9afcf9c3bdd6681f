/*
 * Drifts this object around its local origin. It glides at constant Speed to a random point on a
 * sphere of radius Offset, then picks the next one. Local y is mirrored to stay non-negative.
 */
using System;
using UnityEngine;

public class TargetHandler : MonoBehaviour 
{
	public Vector3 StartPos = Vector3.zero;
	public Vector3 Target = Vector3.zero;
	public float StartTime;
	public float EndTime;
	public float Speed = 1f;
	public float Offset = 0.6f;

	public Vector3 CurrPos;
	public Vector3 CurrentShipSpeed;

	void Start ()
	{
		GetNewTarget (Time.time);
	}

	void Update () 
	{
		var currTime = Time.time;

		if (EndTime < currTime)
		{
			GetNewTarget (currTime);
		}

		var progress = (currTime - StartTime) / (EndTime - StartTime);
		var t = Mathf.Lerp(0f, 1f, progress);

		CurrPos = StartPos + ((Target - StartPos) * t);
		var newVector = CurrPos;
		newVector.y = Mathf.Abs (newVector.y);
		transform.localPosition = newVector;
	}

	void GetNewTarget (float time)
	{
		StartPos = Target;
		Target = ((UnityEngine.Random.onUnitSphere) * Offset);

		StartTime = time;
		// A leg lasts its length divided by Speed; a distance of 1.2 at Speed 2 takes 0.6 seconds.
		EndTime = StartTime + (Target - StartPos).magnitude / Speed;
	}
}
