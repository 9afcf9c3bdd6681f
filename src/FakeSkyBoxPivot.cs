/*
 * Keeps this object parented to whichever camera is Camera.main, re-parenting it when that camera
 * changes, and can give it a random orientation.
 */
using UnityEngine;

public class FakeSkyBoxPivot : MonoBehaviour
{
	Transform itsTransform;
	Camera cached_camera;

	void Start()
	{
		itsTransform = transform;
	}

	void Update()
	{
		if (Camera.main != null && Camera.main != cached_camera)
		{
			// Passing false keeps the local offset, so it follows the camera.
			itsTransform.SetParent (Camera.main.transform, false);
			cached_camera = Camera.main;
		}
	}

	void RotateSkybox()
	{
		itsTransform.localEulerAngles = new Vector3	(
															Random.Range(0f, 360f),
															Random.Range(0f, 360f),
															Random.Range(0f, 360f)
														);
	}
}
