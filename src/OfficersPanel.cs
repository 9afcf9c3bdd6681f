using UnityEngine;
using GameLogicEngine;

/// <summary>
/// Officers page of the fleet panel: an officer's button selects that officer (Select with its
/// index in Player.Officers), and the upgrade button promotes the selected one for medals
/// through PlayerActor.UpgradeOfficer. OfficerInfo shows the selected officer's job and level.
/// </summary>
public class OfficersPanel : MonoBehaviour
{
    public TMPro.TextMeshProUGUI OfficerInfo;

    private Officer selected;

    void OnEnable()
    {
        UpdateInfo();
    }

    public void Select(int index)
    {
        selected = Engine.Instance.Player.Officers[index];
        UpdateInfo();
    }

    public void Upgrade()
    {
        if (selected != null)
        {
            Engine.Instance.Player.UpgradeOfficer(selected);
            UpdateInfo();
        }
    }

    void UpdateInfo()
    {
        OfficerInfo.text = selected == null ? string.Empty
            : selected.GetDesc().OfficerJob + ": " + selected.Level + " " + I2.Loc.ScriptLocalization.Inventory.LEVEL;
    }
}
