/*
 * Measures this object's movement speed each frame and publishes a peak value and an average
 * (total distance over total time) in the public fields.
 */
using UnityEngine;

public class ME_SpeedStats : MonoBehaviour
{
	private float SumTime;

	private Vector3 LastPosition;

	private float dist_sum;

	public float max_speed;

	public float avg_speed;

	private void Start()
	{
	}

	private void Update()
	{
		float distance = (transform.position - LastPosition).magnitude;
		dist_sum += distance;
		SumTime += Time.deltaTime;
		// Peaks are only taken after more than one second of accumulated time, so early frames do
		// not set max_speed.
		if (SumTime > 1f && max_speed < distance / Time.deltaTime)
		{
			max_speed = distance / Time.deltaTime;
		}
		avg_speed = dist_sum / SumTime;
		LastPosition = transform.position;
	}

	private void OnEnable()
	{
		// Starting from the current position keeps the first frame from counting a jump from a
		// stale position.
		LastPosition = transform.position;
	}
}
