/*
 * Shows one escort ship and toggles its fleet membership on click. A static list of every button's
 * active indicator lets a click switch off all the others before lighting its own. UpdateButton
 * refreshes the icon, fleet marker and stars from the player's ship on Start, OnEnable and after
 * each click.
 */
using System;
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class EscortShipButton : MonoBehaviour {

    public Image ShipIcon;
    public Image Border;
    public Image ActiveIndicator;
    public Image[] Stars;

    public Sprite GoldStar;
    public Sprite GrayStar;


    public EscortShipDesc ShipDesc;

    /// <summary>
    /// Filled in Start and emptied in OnDestroy, so it holds the indicators of buttons that have
    /// started and not been destroyed.
    /// </summary>
    private static System.Collections.Generic.List<Image> ActiveIndicators = new System.Collections.Generic.List<Image>(); 

	private Button button;


    public GameObject FleetIndicator;

    // Use this for initialization
    void Start ()
	{
	    ActiveIndicators.Add(ActiveIndicator);

        UpdateButton();
    }

    void Update()
    {
    }

    public void OnClick()
    {
        for (int i = 0; i < ActiveIndicators.Count; i++)
        {
            ActiveIndicators[i].enabled = false;
        }

        ActiveIndicator.enabled = true;

        // An open ship joins the fleet, a ship in the fleet leaves it.
        GameLogicEngine.EscortShip escort_ship = GameLogicEngine.Engine.Instance.Player.GetEscortShip(ShipDesc);
        // Ships in any other state are left unchanged, though the button still refreshes.
        if (escort_ship.CurrentState == EscortShip.States.Opend)
            escort_ship.AddToFleet();
        else if (escort_ship.CurrentState == EscortShip.States.InFleet)
            escort_ship.RemoveFromFleet();
        UpdateButton();
    }

    private void UpdateButton()
    {
        if (button == null)
            button = GetComponent<Button>();

        GameLogicEngine.EscortShip escort_ship = GameLogicEngine.Engine.Instance.Player.GetEscortShip(ShipDesc);
        
        ShipIcon.sprite = ShipDesc.ShipIcon;
        
        Border.gameObject.SetActive(true);

        FleetIndicator.SetActive(escort_ship.CurrentState == EscortShip.States.InFleet);

        // Stars needs at least five entries; Level 3 makes stars 0 to 2 gold and stars 3 and 4
        // gray.
        for (int i = 0; i < 5; i++)
        {
            Stars[i].sprite = escort_ship.Level > i ? GoldStar : GrayStar;
        }
    }

    void OnEnable()
    {
        UpdateButton();
    }

    /// <summary>
    /// The shared list outlives the button, so a destroyed button takes its indicator out of it.
    /// </summary>
    void OnDestroy()
    {
        ActiveIndicators.Remove(ActiveIndicator);
    }
}
