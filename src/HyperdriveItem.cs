/*
 * Inventory widget for hyperdrive tickets: it shows the count, offers a hard-currency purchase
 * when none are left, and spends a ticket to skip ahead. The count is redrawn through the ticket
 * dispatcher between Start and OnDestroy, and also each time the widget is enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class HyperdriveItem : MonoBehaviour
{
    public TextMeshProUGUI      counter;
    public Button               button;
    public InventoryPanel       panel;

    public int price;

    public GameObject BuyButton;
    public TextMeshProUGUI PriceVal;
        
    void Start ()
    {
        GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.dispatcher.AddListener(OnUpdateCounter);
        UpdateWidget();
    }

    void OnDestroy()
    {
        GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.dispatcher.RemoveListener(OnUpdateCounter);
    }

    void UpdateWidget()
    {
        counter.text = GameLogicEngine.EngineUtilities.ConvertToString(GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.Get());
        // Use is blocked when there are no tickets or while a boss fight is running.
        button.interactable = GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.Get() > 0 && GameLogicEngine.Engine.Instance.CurrentState != GameLogicEngine.Engine.JourneyStates.BossFight;

        // The buy button appears only at zero tickets, so with one or more tickets only the use
        // button is shown.
        BuyButton.SetActive(GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.Get() == 0);
        PriceVal.text = price.ToString();
    }

    void OnEnable()
    {
        UpdateWidget();
    }

    void OnUpdateCounter(int msg)
    {
        UpdateWidget();
    }

    public void OnBuy()
    {
        if(GameLogicEngine.Engine.Instance.Player.SpendHardCurrency(price, "Inventory", "HyperdriveTicket", 1))
        {
            GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.Add(1);
            SaveLoader.Instance.Save();
            UpdateWidget();
        }
    }

    public void Activate()
    {
        if (GameLogicEngine.Engine.Instance.Player.HyperdriveTicket.Spend(1))
        {
            SaveLoader.Instance.Save();
            // After the ticket is spent and saved, boss tickets are set to 3. On a boss level the
            // boss is summoned, otherwise the current level is finished, and the panel closes in
            // either case. A failed spend does nothing at all.
            GameLogicEngine.Engine.Instance.BossTickets = 3;
            if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel())
                GameLogicEngine.Engine.Instance.CallTheBoss();
            else
                GameLogicEngine.Engine.Instance.world.GetCurrentLevel().FinishLevel();
            panel.Close();
        }
    }
}
