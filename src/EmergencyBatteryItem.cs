/*
 * Shows the player's shield repair count and a hard-currency price, and sells one repair per
 * purchase. The widget listens to the count's dispatcher from Start until OnDestroy, so count
 * changes raised through that dispatcher redraw both labels, as well as its own purchases.
 */
using UnityEngine;
using TMPro;

public class EmergencyBatteryItem : MonoBehaviour
{
    public TextMeshProUGUI count;
    public TextMeshProUGUI price_text;
    public int price;
    
    void Start()
    {
        GameLogicEngine.Engine.Instance.Player.ShieldRepairs.dispatcher.AddListener(OnChangeCount);
        UpdateWidget();
    }

    void OnDestroy()
    {
        GameLogicEngine.Engine.Instance.Player.ShieldRepairs.dispatcher.RemoveListener(OnChangeCount);
    }

    public void OnBuy()
    {
        // The repair is added and saved only when the spend succeeds; a failed spend leaves the
        // count, the save and the labels untouched.
        if(GameLogicEngine.Engine.Instance.Player.SpendHardCurrency(price, "Inventory", "EmergencyBattery", 1))
        {
            GameLogicEngine.Engine.Instance.Player.ShieldRepairs.Add(1);
            SaveLoader.Instance.Save();
            UpdateWidget();
        }
    }

    void UpdateWidget()
    {
        count.text = GameLogicEngine.EngineUtilities.ConvertToString(GameLogicEngine.Engine.Instance.Player.ShieldRepairs.Get());
        price_text.text = GameLogicEngine.EngineUtilities.ConvertToString(price);
    }

    void OnChangeCount(int msg)
    {        
        UpdateWidget();
    }
}
