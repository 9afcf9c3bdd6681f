/*
 * Reminds the player once to upgrade their weapon, driven by money changes. Each money event
 * checks whether the weapon lags and is affordable on level 2, and Teach shows the prompt if the
 * screen is free; the prompt leads to the inventory button and then the weapon tab. Once shown, or
 * once LevelsRun exceeds MaxLevel, the component disables itself and stops listening, so it does
 * not run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialWeaponUpgradeReminder : MonoBehaviour
{
	#region Methods

	void Start()
	{
		GameLogicEngine.Engine.Instance.Player.Money.dispatcher.AddListener(OnMoneyUpate);
	}

	void OnDestroy()
	{
		GameLogicEngine.Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
	}

	void Update()
	{
	}
	
	private void Teach()
	{
              // Requires more than one second since the last tutorial step finished, so the prompt
              // does not follow another one at once.
              var time_since_step = Time.time - TutorialStepBase.GetLastStepDone();
              bool tab_unselected = WeaponTab.CurrentState == InventoryTabs.TabState.Unselected;

        if (time_since_step > 1 && !TimeTool.isPauseOn() && !TutorialUILayer.UILayerIsOn && tab_unselected  && 
                GameLogicEngine.Engine.Instance.CurrentState != GameLogicEngine.Engine.JourneyStates.BossFight &&
                GameLogicEngine.Engine.Instance.Player.GetShipRoot().CurrentState != ShipRoot.ShipStates.InWarp)
        {
                    StatEngine.Instance.TutorialStep(100000);
                    TutorialStepBase.UpdateLastStepDone();
                    UILayer.Init(() => Click(), 0.5f, null);
                    InfoPanel.SetActive(true);
                    enabled = false;
                    GameLogicEngine.Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
        }
	}

    void Click()
    {
		StatEngine.Instance.TutorialStep(100100);
        UILayer.Init(() => Click2(), 0.5f, InventoryOpenButton.transform as RectTransform);
        InfoPanel.SetActive(false);
    }

    void Click2()
    {
		StatEngine.Instance.TutorialStep(100200);
        InventoryOpenButton.onClick.Invoke();
        UILayer.Init(() => Click3(), 0.5f, WeaponTab.transform as RectTransform);
    }

    void Click3()
    {
		StatEngine.Instance.TutorialStep(100300);
		// No further prompt is armed here, so selecting the weapon tab ends the chain.
		WeaponTab.SetActive();
    }

	void OnMoneyUpate(int msg)
	{
        if (!EngineSupportClass.Instance.GameInited)
            return;
        double levels_run = GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.LevelsRun);
        if (levels_run > MaxLevel)
        {
            enabled = false;
            GameLogicEngine.Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
            return;
        }

        double current_money = GameLogicEngine.Engine.Instance.Player.Money.Get();
        bool appropriate_level = GameLogicEngine.Engine.Instance.world.CurrentLevel == 2;
		// The weapon counts as behind only when more than two levels under the armor: weapon 3
		// with armor 6 gives 5 < 6 and qualifies, while armor 5 gives 5 < 5 and does not.
		bool weapon_behind = GameLogicEngine.Engine.Instance.Player.PlayerInventory.Weapon.Level + 2 < GameLogicEngine.Engine.Instance.Player.PlayerInventory.Armor.Level;
        bool can_upgrade = GameLogicEngine.Engine.Instance.Player.PlayerInventory.Weapon.UpgradePrice <= current_money;

        if (appropriate_level && weapon_behind && can_upgrade)
        {
            Teach();
        }
	}
	#endregion

	#region Fields
	public int MaxLevel;
	public Button InventoryOpenButton;
	public InventoryTabs WeaponTab;
	public TutorialUILayer UILayer;
    public GameObject InfoPanel;
	#endregion
}
