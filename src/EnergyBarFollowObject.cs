using UnityEngine;

/// <summary>
/// Places a UI element over a world object each frame, converting its screen position into
/// canvas-local units.
/// </summary>
public class EnergyBarFollowObject : MonoBehaviour {

	public GameObject followObject;     // Object to follow
	public Vector3 offset;              // Offset from object
	private Camera renderCamera;        // Current cached space render camera
	private Canvas canvas;              // Parent canvas cached
    
	void Start () {
	}

	public void LateUpdate () {
		UpdateScreenSpace();
	}

	/// <summary>
	/// Cached render camera and parent canvas
	/// </summary>
	private void Init() {
		renderCamera = Camera.main;
		canvas = transform.GetComponentInParent<Canvas> ();
	}
	
	/// <summary>
	/// Update when RenderMode is ScreenSpace
	/// </summary>
	private void UpdateScreenSpace () {
		// Camera and canvas are looked up again every frame until both exist, so the bar can be
		// created before either is available.
		if (renderCamera == null || canvas == null) {
			Init();
		}
		
		if (renderCamera != null && canvas != null && followObject != null) {
			// Cached canvas resolution
			Rect canvasPixelRect = canvas.pixelRect;
			float halfCanvasX = canvasPixelRect.width / 2f;
			float halfCanvasY = canvasPixelRect.height / 2f;
			
			// Transform world unit location to screen point
			Vector3 screenPoint = renderCamera.WorldToScreenPoint(followObject.transform.position);
			
			// Add offset with screen point and subtract with canvas half resolution
			Vector3 overlayPosition = (screenPoint + offset) - new Vector3(halfCanvasX, halfCanvasY);
			
			// Keep correct value when RenderMode is switching or moving to external camera
			overlayPosition = new Vector3(overlayPosition.x / canvas.scaleFactor, overlayPosition.y / canvas.scaleFactor);
			
			// Set updated position for markers image ui
			transform.localPosition = overlayPosition;
		}
	}
	public void Setup(GameObject go) {
		followObject = go;
		// Positions the bar at once rather than waiting for the next LateUpdate.
		LateUpdate();
	}
}
