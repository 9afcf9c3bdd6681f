/*
 * Shows the player's null element count, lets the player spend one to start an overload, and
 * offers buying one for hard currency when none are left. The widget refreshes on every message
 * from the counter's dispatcher, and both a successful purchase and a successful use save the
 * game.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameLogicEngine;

public class NullElementItem : MonoBehaviour {

    public TextMeshProUGUI counter;
    public Button button;
    public NullElementOverloadController OverloadController;
    public int price;
    public GameObject BuyButton;
    public TextMeshProUGUI PriceVal;

    // Use this for initialization
    void Start () {
        Engine.Instance.Player.NullElements.dispatcher.AddListener(OnUpdateCounter);

        UpdateWidget();
    }

    void OnDestroy()
    {
        Engine.Instance.Player.NullElements.dispatcher.RemoveListener(OnUpdateCounter);
    }

    private void UpdateWidget()
    {
        counter.text = EngineUtilities.ConvertToString(Engine.Instance.Player.NullElements.Get());
        // Use is enabled only with at least one element; the buy button appears only at exactly
        // zero.
        button.interactable = Engine.Instance.Player.NullElements.Get() > 0;

        BuyButton.SetActive(Engine.Instance.Player.NullElements.Get() == 0);
        PriceVal.text = price.ToString();
    }

    private void OnUpdateCounter(int msg)
    {
        UpdateWidget();
    }

    public void OnBuy()
    {
        // The element is added and the game saved only after the hard currency spend reports
        // success.
        if (Engine.Instance.Player.SpendHardCurrency(price, "Inventory", "NullElement", 1))
        {
            Engine.Instance.Player.NullElements.Add(1);

            SaveLoader.Instance.Save(false);
            UpdateWidget();
        }
    }

    public void Activate()
    {
        // The overload starts only if one element was actually spent.
        if (Engine.Instance.Player.NullElements.Spend(1))
        {
            OverloadController.StartOverload();

            SaveLoader.Instance.Save(false);
        }
    }
}
