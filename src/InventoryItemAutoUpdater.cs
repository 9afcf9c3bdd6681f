/*
 * Repeats a button's click while it is held. Pressing arms a timer, and each time the timer runs
 * out while the button is still interactable, the click fires and the next delay shrinks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryItemAutoUpdater : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float DefaultDelay;
    float CurentDelay;
    float Timer;
    bool Pushed;
    Button button;

    public void OnPointerDown(PointerEventData eventData)
    {
        CurentDelay = DefaultDelay;
        Timer = DefaultDelay;
        Pushed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Pushed = false;
    }

    void Start()
    {
        button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update ()
    {
        if(Pushed && button.interactable)
        {
            Timer -= Time.unscaledDeltaTime;
            if(Timer < 0)
            {
                // Each repeat comes 0.1 s sooner, floored at 0.1 s. With DefaultDelay 0.5, clicks
                // come 0.5, 0.4, 0.3 and 0.2 s apart, then every 0.1 s. Unscaled time keeps this
                // running while the game is paused.
                CurentDelay -= 0.1f;
                if(CurentDelay < 0.1f) CurentDelay = 0.1f;
                Timer += CurentDelay;
                button.onClick.Invoke();
            }
        }
	}	
}
