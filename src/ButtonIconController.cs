/*
 * Mirrors the watched button's interactable state on the Image and text found on this object, each
 * frame. Text, and the image when no DisabledMaterial is set, take the button's normal or disabled
 * color. With DisabledMaterial the image swaps materials instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconController : MonoBehaviour
{
    public Button WatchObject;
    public Material DisabledMaterial;
    private Material OldMaterial;
    private Image icon;
    private TextMeshProUGUI text;

    bool save_enabled = true;
    // Use this for initialization
    void Start()
    {
        icon = GetComponent<Image>();
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (icon)
        {
            if (DisabledMaterial == null)
            {
                icon.color = WatchObject.interactable ? WatchObject.colors.normalColor : WatchObject.colors.disabledColor;
            }
            else
            {
                // save_enabled holds last frame's state, so materials change only on a transition.
                // The image's own material is saved before it is disabled and restored when the
                // button is interactable again.
                if (WatchObject.interactable && !save_enabled)
                {
                    icon.material = OldMaterial;
                }
                if (!WatchObject.interactable && save_enabled)
                {
                    OldMaterial = icon.material;
                    icon.material = DisabledMaterial;
                }

                save_enabled = WatchObject.interactable;
            }
        }
        // Either component may be missing; each check skips the one that GetComponent did not
        // find.
        if(text)
        {
            text.color = WatchObject.interactable ? WatchObject.colors.normalColor : WatchObject.colors.disabledColor;
        }
    }
}
