/*
 * Shows run statistics in a panel that hides itself at startup and refreshes its text each time it
 * is enabled. While open, it allows prestige only during a battle with the ship active. Confirming
 * prestige starts it in the engine and closes the panel.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RaidInfoPanel : MonoBehaviour
{
    public TextMeshProUGUI Bosses;
    public TextMeshProUGUI BigBosses;
    public TextMeshProUGUI Items;
    public TextMeshProUGUI Data;
    public TextMeshProUGUI Containers;
    public TextMeshProUGUI NullElements;

    public Button PrestigeButton;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Both conditions are checked every frame, so the button switches off as soon as the
        // battle state ends or the ship object is deactivated.
        var isEnemiesWave = Engine.Instance.Player.GetShipRoot().GetState() == ShipRoot.ShipStates.Battle;
        var isShipActive = Engine.Instance.Player.GetShipRoot().gameObject.activeSelf;

        PrestigeButton.interactable = isEnemiesWave && isShipActive;
    }

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Values are read once per enable, so they do not change while the panel stays open.
    /// </summary>
    private void Init()
    {
        Bosses.text = Engine.Instance.Player.SessionStats.Get(ActorStatistics.Items.BossesKilled).ToString();
        // The cast applies to the sum and the division is integer division, so a LevelsRun of 59
        // gives 60 / 30 = 2, while 58 gives 1.
        BigBosses.text = ((int)(Engine.Instance.Player.SessionStats.Get(ActorStatistics.Items.LevelsRun) + 1d) / 30).ToString();
        Items.text = Engine.Instance.Player.SessionStats.Get(ActorStatistics.Items.RareItemsFounded).ToString();
        
        Data.text = Engine.Instance.Player.PreTokens.Get().ToString();

        Containers.text = "0";
        NullElements.text = "0";
    }

    public void Prestige()
    {
        Engine.Instance.StartPrestige(false);

        gameObject.SetActive(false);
    }
}
