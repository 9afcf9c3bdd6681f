/*
 * Rejects raycasts on this UI object while the tutorial layer is up, so its buttons ignore clicks
 * then.
 */
using UnityEngine;

public class UIButtonDisabler : MonoBehaviour, ICanvasRaycastFilter
{
	#region Methods
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		return (!TutorialUILayer.UILayerIsOn);
	}

	void Start()
	{
	}

	void Update()
	{
	}
	#endregion

	#region Fields
	#endregion
}
