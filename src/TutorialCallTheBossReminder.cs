/*
 * Each frame after the game is inited, decides once whether to prompt the player to call the boss.
 * It requires no pause or tutorial layer, no boss fight or warp, and a levels-run total exactly
 * equal to LevelsRun. The button must be visible, enabled and interactable, level progress must
 * reach MinLevelProgress, and player strength must exceed boss strength times
 * BossStrenghtModifier. When all hold, it shows an info panel and disables itself.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCallTheBossReminder : MonoBehaviour
{
    public int LevelsRun;
    public Button call_the_boss_button;
    public TutorialUILayer UILayer;
    public GameObject InfoPanel;
    public int MinLevelProgress;
    public float BossStrenghtModifier; 

    // Update is called once per frame
    public void Update()
    {
        if (!EngineSupportClass.Instance.GameInited)
        {
            return;
        }

        // Because LevelsRun is compared with ==, the reminder can only appear during that one run
        // count.
        bool showReminder =
            !TimeTool.isPauseOn() &&
            !TutorialUILayer.UILayerIsOn &&
            Engine.Instance.CurrentState != Engine.JourneyStates.BossFight &&
            Engine.Instance.Player.GetShipRoot().CurrentState != ShipRoot.ShipStates.InWarp &&
            Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) == LevelsRun &&
            call_the_boss_button.gameObject.activeInHierarchy &&
            call_the_boss_button.enabled &&
            call_the_boss_button.interactable &&
            Engine.Instance.world.GetCurrentLevel().Progress >= MinLevelProgress &&
            Engine.Instance.Player.GetStrenghtAuto() > Engine.Instance.world.GetCurrentLevel().GetData().BossStrenght * BossStrenghtModifier;

            if (showReminder)
        {
            // Click hides the panel and re-inits the layer aimed at the button's RectTransform.
            // Click3, the callback of that second layer, invokes the button's onClick for the
            // player.
            UILayer.Init(() => { Click(); }, 0.5f, null);
            InfoPanel.SetActive(true);
            // Disabling stops Update, so the reminder fires at most once per enable.
            this.enabled = false;
        }
    }

    void Click()
    {
        InfoPanel.SetActive(false);
        UILayer.Init(() => { Click3(); }, 0.5f, call_the_boss_button.transform as RectTransform);
    }

    void Click3()
    {
        call_the_boss_button.onClick.Invoke();
    }
}
