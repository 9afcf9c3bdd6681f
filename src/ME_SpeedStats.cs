using UnityEngine;

/// <summary>
/// Tracks peak and average world speed since enable; useful for tuning.
/// </summary>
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
		Vector3 vector = base.transform.position - LastPosition;
		float magnitude = vector.magnitude;
		dist_sum += magnitude;
		SumTime += Time.deltaTime;
		// Peak speed is ignored during the first second so the jump from LastPosition on start
		// does not count.
		if (SumTime > 1f && max_speed < magnitude / Time.deltaTime)
		{
			max_speed = magnitude / Time.deltaTime;
		}
		avg_speed = dist_sum / SumTime;
		LastPosition = base.transform.position;
	}

	private void OnEnable()
	{
		LastPosition = base.transform.position;
	}
}
