/*
 * Sets the icon to OnSprite or OffSprite to match whether the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconChanger : MonoBehaviour
{
    public Button button;
    public Image IconRef;
    public Sprite OnSprite;
    public Sprite OffSprite;

    bool Cache;
    bool FirstUpfate = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // FirstUpfate forces the first write, because Cache starts false and would skip a button
        // that starts non-interactable.
        if (button.interactable != Cache || FirstUpfate)
        {
            IconRef.sprite = button.interactable ? OnSprite : OffSprite;
            Cache = button.interactable;
            FirstUpfate = false;
        }
    }
}
