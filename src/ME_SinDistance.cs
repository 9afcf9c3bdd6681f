/*
 * Bobs the object's local position along AxesCoefs by Amplitude times a sine of time, and exposes
 * the latest sine value through GetSin.
 */
using UnityEngine;

public class ME_SinDistance : MonoBehaviour
{
	public Vector3 AxesCoefs = Vector3.zero;

	private Vector3 CurrentPos;

	public float SpeedFactor;

	public float Amplitude;

	private float Sin;

	private float random_offset;

	private void Start()
	{
	}

	public float GetSin()
	{
		return Sin;
	}

	private void Update()
	{
		Sin = Mathf.Sin(Time.time * SpeedFactor + random_offset);
		CurrentPos = AxesCoefs * (Amplitude * Sin);
		transform.localPosition = CurrentPos;
	}

	private void OnEnable()
	{
		// The random phase, up to 10000 radians, makes objects enabled in the same frame oscillate
		// out of step.
		random_offset = Random.value * 10000f;
	}
}
