/*
 * On each enable it takes the current forward direction and a random spin rate, then drifts and
 * rotates the object at those fixed rates every frame.
 */
using UnityEngine;

public class ShipAgonyMoving : MonoBehaviour {
	private Vector3 moving_direction;
	public float MovingSpeed;
	public Vector3 MinRotationSpeed;
	public Vector3 MaxRotationSpeed;
	private Vector3 rotation_speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition += moving_direction * (MovingSpeed * Time.deltaTime);
		transform.localEulerAngles += rotation_speed * Time.deltaTime;
	}

	void OnEnable()
	{
		moving_direction = transform.forward;
		// A single random factor is shared by all three axes.
		rotation_speed = MinRotationSpeed + (MaxRotationSpeed - MinRotationSpeed) * Random.value;
	}
}
