/*
 * Keeps a UI element over a scene object each frame, converting its world position plus a screen
 * offset into canvas-local coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectFollowSceneObject : MonoBehaviour
{
    #region Methods
    #region MonoBehaviours methods
    void Start()
    {

    }

    void Update()
    {
        UpdateScreenSpace();
    }
    #endregion

    void Init()
    {
        renderCamera = Camera.main;
        canvas = transform.GetComponentInParent<Canvas>();
    }

    void UpdateScreenSpace()
    {
        if (renderCamera == null || canvas == null)
        {//first update or lost of somethign
            Init();
        }
        if (renderCamera != null && canvas != null && followObject != null)
        { 
            Rect rect = canvas.pixelRect;
            float x = rect.width / 2;
            float y = rect.height / 2;

            Vector3 pos = renderCamera.WorldToScreenPoint(followObject.transform.position);
            // offset is in screen pixels and is added before scaling; with a 1920x1080 canvas at
            // scale 2, the object at (1160, 640) and no offset, the element lands at (100, 50).
            Vector3 final_pos = pos + offset - new Vector3(x, y);
            final_pos = new Vector3(final_pos.x / canvas.scaleFactor, final_pos.y / canvas.scaleFactor);
            transform.localPosition = final_pos;
        }
    }

    public void Setup(GameObject go)
    {
        followObject = go;
        // Calls Update at once so the element is placed before the next frame.
        Update();
    }
    #endregion

    #region Fields
    public GameObject followObject;
    public Vector3 offset;
    Camera renderCamera;
    Canvas canvas;
    #endregion
}
