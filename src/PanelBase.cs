using UnityEngine;

/// <summary>
/// A window on the panel's own GameObject: the panel's Init opens it with SetActive(true), and
/// Close hides it again, with the panel sound InventoryPanel plays.
/// </summary>
public class PanelBase : MonoBehaviour
{
    public void Close()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PanelMovingClose, GUIAudioManager.Chanel.Common);
        gameObject.SetActive(false);
    }
}
