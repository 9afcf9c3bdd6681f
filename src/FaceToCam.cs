/*
 * Turns the object once, at start, to face the main camera.
 */
using UnityEngine;

public class FaceToCam : MonoBehaviour 
{
	public float Scale;

	void Start () 
	{
		transform.LookAt(Camera.main.transform);
	}
	
	void Update ()
	{
	}
}
