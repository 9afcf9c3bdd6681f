/*
 * Slides an inventory panel up into view and back down below its resting point, animating in
 * Update on unscaled time so it still moves while the game's time scale is slowed or zero. Open
 * activates the object and sets the target state, while Close only clears the flag; Update
 * deactivates the object once the panel has travelled fully down. Start fills each tab header and
 * icon from the game config by matching array index.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameLogicEngine;


public class InventoryPanel : MonoBehaviour {

    /// <summary>
    /// Target state read by Update: true moves the panel toward y = 0, false moves it toward y =
    /// -range.
    /// </summary>
    public bool isOpend;
    private RectTransform rect;
    public RectTransform Tabs;
    [Tooltip("Индекс в этом массиве должен совпадать с InventoryItem::ItemTypes")]
    public InventoryPanelTabsDesc[] TabsDescs;
    public float AnimationTime = 0.2f;

    void Start () {
        rect = transform as RectTransform;


        // Entry i of TabsDescs is paired with entry i of the config's item types, so the config
        // list must be at least as long as this array.
        for (int i = 0; i < TabsDescs.Length; i++)
        {
            InventoryPanelTabsDesc desc = TabsDescs[i];
            desc.TabHeader.text = GameConfig.Instance.InventoryItemTypes[i].LongDesc;
            desc.TabIcon.sprite = GameConfig.Instance.InventoryItemTypes[i].TypeIcon;
        }

    }
	
	void Update ()
    {
        // Travel distance is panel height plus tab strip height, so the closed position hides the
        // tabs too; dividing by AnimationTime makes a full trip last that long, e.g. (400 + 100) /
        // 0.2 gives 2500 units per second.
        float range = rect.rect.height + Tabs.rect.height;
        float speed = range / AnimationTime;

        if (isOpend)
        {
            if (rect.anchoredPosition.y < 0)
            {
                rect.anchoredPosition = Vector2.MoveTowards(rect.anchoredPosition, new Vector2(0, 0), speed * Time.unscaledDeltaTime);
            }
        }
        else
        {
            if (rect.anchoredPosition.y > -range)
            {
                rect.anchoredPosition = Vector2.MoveTowards(rect.anchoredPosition, new Vector2(0, - range), speed * Time.unscaledDeltaTime);
            }
            else
            {
                // Reached only after the panel is fully down, so Close plays its slide before the
                // object disappears.
                gameObject.SetActive(false);
            }
        }
        
    }

    public void Open()
    {
        // The open sound plays only on a real transition, but the object is reactivated either way
        // in case Update had disabled it.
        if (!isOpend)
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PanelMovingOpen, GUIAudioManager.Chanel.Common);
        }

        gameObject.SetActive(true);
        isOpend = true;
    }

    public void Close()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PanelMovingClose, GUIAudioManager.Chanel.Common);
        // Progress is saved every time the panel is closed.
        SaveLoader.Instance.Save(false);
        isOpend = false;
    }

    public bool isOpen()
    {
        // Reports fully opened by position rather than by isOpend, so it is false during the
        // slide; the small tolerance absorbs float error near zero.
        return rect.anchoredPosition.y > -0.01f;
    }
}
