/*
 * Shows a pooled floating text at a world hit position. Init converts that position into the
 * parent canvas's local space and sets message and colour. Update then scales the font from
 * AnimationValue and drifts the text by speed once FlowUpDelay has run out. The pool callbacks
 * reset font size, delay and scale for reuse. The two canvas references are static, so every
 * instance shares them.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageText : MonoBehaviour, IFastPoolItem {
	
	/// <summary>
	/// Found by object name on the first UpdateScreenSpace call and kept for all later instances.
	/// </summary>
	public static Canvas canvas;
	public static RectTransform parent;

    public float AnimationValue = 1f;

    public Vector3 offset;

    public Vector3 speed = new Vector3(0f, 0f, 0f);

    public int MaxFontSize;
    private int CurrectFontSize = 0;
    private TMPro.TextMeshProUGUI text;
    private Animator anim;

    public float FlowUpDelay = 0f;
    private float CurrentFlowUpDelay = 0f;

    private Camera cached_camera;
    
    void Start()
    {
        
    }

    private Vector3 half_squre_vector = Vector3.zero;

    void Update()
    {
        // The cast truncates, so AnimationValue 0.5 with MaxFontSize 40 gives 20. The text is only
        // written when the size changes.
        var fontSize = (int) (AnimationValue * MaxFontSize);
        if (fontSize != CurrectFontSize)
        {
            CurrectFontSize = fontSize;
            text.fontSize = fontSize;
        }
        // The strict check means a FlowUpDelay of 0 still skips motion on the first frame.
        // Unscaled time keeps the drift going when Time.timeScale is zero.
        if (CurrentFlowUpDelay < 0f)
        {
            transform.localPosition = transform.localPosition + speed*Time.unscaledDeltaTime;
        }
        CurrentFlowUpDelay -= Time.unscaledDeltaTime;
    }

    private void OnSpawned()
    {
        // This records 5 as the current size without setting it, so the next Update writes the
        // font unless the computed size is also 5.
        CurrectFontSize = 5;
        CurrentFlowUpDelay = FlowUpDelay;
        transform.localScale = Vector3.one;
    }

    private void OnDespawned()
    {
        
    }

    private void UpdateScreenSpace(Vector3 followObject, float Z)
    {
        if (canvas == null)
        {
            canvas = GameObject.Find("GameUICanvas").GetComponent<Canvas>();
        }
        if (parent == null)
        {
            parent = GameObject.Find("DynamicCanvas").GetComponent<RectTransform>();
        }
        if (cached_camera == null)
        {
            cached_camera = Camera.main;
        }
        // If the canvas or camera can't be found, the position stays as it was.
        if (canvas != null && cached_camera != null)
        {
            Rect rect = canvas.pixelRect;

            // 뷰포트 중앙이 (0, 0) 이므로 조정용 벡터 생성
            half_squre_vector.x = rect.width / 2f;
            half_squre_vector.y = rect.height / 2f;

            // 탭이 위치해있어야할 스크린 영역 좌표 
            Vector3 screen_pos = cached_camera.WorldToScreenPoint(followObject);

            // 탭의 중점 좌표가 맞도록 오프셋 연산
            Vector3 out_pos = screen_pos + offset - half_squre_vector;

            // For example, a 1920x1080 canvas, screen point (960,540), offset (0,50) and
            // scaleFactor 2 give local position (0,25,Z).
            out_pos = new Vector3(out_pos.x / canvas.scaleFactor, out_pos.y / canvas.scaleFactor, Z);

            transform.localPosition = out_pos;
        }
    }

    public void Init(Vector3 hit_pos, Color color, string msg, float Z)
    {
        UpdateScreenSpace(hit_pos, Z);


        // The components are fetched on the first Init and kept across pool reuses.
        if (text == null)
            this.text = GetComponent<TMPro.TextMeshProUGUI>();
        if (text != null)
        {
            text.text = msg;
            text.color = color;

        }

        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }

    public void Init(GameObject go, Color color, string msg, float Z)
    {
       Init(go.transform.position, color, msg, Z);
    }

    public void OnFastInstantiate(FastPool pool)
    {
        OnSpawned();
    }

    public void OnFastDestroy()
    {
        OnDespawned();
    }

}
