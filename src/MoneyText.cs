/*
 * A pooled floating text label. Init places it over a world point projected into the UI canvas and
 * sets its message, and Update then drifts it by speed per unscaled second. The canvas and parent
 * are static: each is found by object name once and then shared by all instances. The FastPool
 * callbacks forward to OnSpawned and OnDespawned, which are empty.
 */
using UnityEngine;

public class MoneyText : MonoBehaviour, IFastPoolItem
{
    static public Canvas canvas;
    static public RectTransform parent;
    public Vector3 offset;
    public Vector3 speed;
    public TMPro.TextMeshProUGUI text;
    Animator anim;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.localPosition += speed * Time.unscaledDeltaTime;
    }

    void OnSpawned()
    {
    }

    void OnDespawned()
    {
    }

    /// <summary>
    /// Reused buffer for half the canvas pixel size.
    /// </summary>
    Vector3 half_squre_vector = Vector3.zero;
    void UpdateScreenSpace(Vector3 world_point)
    {
        if (canvas == null)
        {
            GameObject CanvasObj = GameObject.Find("GameUICanvas");
            if (CanvasObj != null)
                canvas = CanvasObj.GetComponent<Canvas>();
        }

        if (parent == null)
        {
            GameObject parentObj = GameObject.Find("DynamicCanvas");

            parent = parentObj.GetComponent<RectTransform>();
        }

        if (canvas != null && parent != null && Camera.main != null)
        {
            var pixelRect = canvas.pixelRect;
            half_squre_vector.x = pixelRect.width / 2f;
            half_squre_vector.y = pixelRect.height / 2f;

            Vector3 screenPoint = Camera.main.WorldToScreenPoint(world_point);
            // Subtracting half the canvas size moves the screen origin from the bottom-left corner
            // to the centre. On a 1920x1080 canvas, screen point (960,540) with zero offset maps
            // to (0,0).
            Vector3 localPoint = screenPoint + offset - half_squre_vector;

            // Dividing by scaleFactor turns pixels into canvas units, e.g. (200,0) at scale 2
            // becomes (100,0). The two-argument constructor sets z to 0.
            localPoint = new Vector3(localPoint.x / canvas.scaleFactor, localPoint.y / canvas.scaleFactor);

            transform.localPosition = localPoint;
        }
    }

    /// <summary>
    /// Text and Animator are fetched on the first Init and reused when the pool hands this object
    /// out again.
    /// </summary>
    public void Init(Vector3 world_point, string msg)
    {
        UpdateScreenSpace(world_point);

        if (text == null)
        {
            text = GetComponent<TMPro.TextMeshProUGUI>();
        }

        if (text != null) text.text = msg;

        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }
    #region IFastPoolItem implementation

    public void OnFastInstantiate(FastPool pool)
    {
        OnSpawned();
    }

    public void OnFastDestroy()
    {
        OnDespawned();
    }

    #endregion
}
