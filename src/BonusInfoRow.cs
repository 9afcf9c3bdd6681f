/*
 * Fills one row of bonus information: Setup copies the given sprite into the icon image and both
 * strings into the two text labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BonusInfoRow : MonoBehaviour
{
    public Image           BonusTypeIcon;
    public TextMeshProUGUI BonusSizeText;
    public TextMeshProUGUI BonusInfoText;
    public void Setup(Sprite icon, string bonus_size, string bonus_text)
    {
        BonusTypeIcon.sprite = icon;
        BonusSizeText.text = bonus_size;
        BonusInfoText.text = bonus_text;
    }
}
