/*
 * Teaches manual targeting to a first-run player in battle. CheckTrigger counts delay down and,
 * once it is spent, looks for a commander enemy to suggest; the step then shows an info panel,
 * moves Helper over that enemy's ship on screen, and on a tap there makes it the main target.
 * ProcessStep finishes only once done is set and the world has reached level 2.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;

public class TutorialStepTargeting : TutorialStepBase
{
    #region Methods
    protected override bool CheckTrigger()
    {
        ShipRoot ship = GameLogicEngine.Engine.Instance.Player.GetShipRoot();
        bool level = GameLogicEngine.Engine.Instance.world.CurrentLevel >= 1;
        bool first_run = (GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.Prestiges) == 0) ? true : false;
        bool battle = (ship.CurrentState == ShipRoot.ShipStates.Battle) ? true : false;

        if (level && first_run && battle)
        {
            // delay only falls while on level 1 or later, with no prestige and the ship in battle;
            // other time does not count.
            delay -= Time.deltaTime;
        }

        if (level && first_run && battle && (delay <= 0))
        {
            List<GameLogicEngine.Enemy> enemies = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies;
            Enemy chosen = null;
            for (int i = 0; i < enemies.Count; ++i)
            {
                ShipRoot target = enemies[i].GetShipRoot();
                bool alive = enemies[i].isAlive();
                bool commander = (target.GetRole() == MinionRole.Commander) ? true : false;
                bool not_main_target = (!enemies[i].isMainTarget);
                bool target_in_battle = (target.CurrentState == ShipRoot.ShipStates.Battle) ? true : false;

                if (alive && commander && not_main_target && target_in_battle)
                {
                    float dist = (ship.transform.position - enemies[i].GetShipRoot().transform.position).sqrMagnitude;
                    // Squared distance from 400 to 2025 means 20 to 45 units, so a commander 40
                    // units away (1600) qualifies and one 10 units away (100) does not.
                    bool dist_ok = (dist >= 400 * 1) && (dist <= 225 * 9) ? true : false;

                    if (dist_ok)
                    {
                        // Keeps the candidate with the highest HP percent; the strict less-than
                        // keeps the earlier of two equal ones, so 0.8 followed by 0.8 keeps the
                        // first.
                        if (chosen == null || chosen.GetHpPercent() < enemies[i].GetHpPercent())
                        {
                            chosen = enemies[i];
                        }
                    }
                }
            }

            if (delay <= 0 && chosen != null && battle)
            {
                // ChosenOne keeps its old value when this scan finds nobody, so an earlier pick
                // still alive can fire the step.
                ChosenOne = chosen;
            }
        }

        // ChosenOne is not reset, so the enemy may have died since it was chosen; then it does not
        // fire the step.
        return delay <= 0 && ChosenOne != null && ChosenOne.isAlive() && battle && !(TutorialUILayer.UILayerIsOn) && !(TimeTool.isPauseOn());
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
    }

    protected override void OnStepTrigger()
    {
        UILayer.Init(() => Click(), 0.5f, null);
        InfoPanel.SetActive(true);
    }

    private void Click()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        InfoPanel.SetActive(false);
        // Converts the enemy's screen point to canvas-local units: subtract half the canvas pixel
        // size to measure from its centre, then divide by scaleFactor. With a 1920x1080 canvas at
        // scale 2 and the ship at (1160, 640), Helper lands at (100, 50).
        Rect rect = MainCanvas.pixelRect;
        float x = rect.width / 2;
        float y = rect.height / 2;

        Vector3 pos = MainCamera.WorldToScreenPoint(ChosenOne.GetShipRoot().transform.position);
        Vector3 final_pos = pos - new Vector3(x, y);
        final_pos = new Vector3(final_pos.x / MainCanvas.scaleFactor, final_pos.y / MainCanvas.scaleFactor);
        Helper.localPosition = final_pos;

        UILayer.Init(() => Click2(), 0.5f, Helper.transform as RectTransform);
    }

    private void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+200);
        GameLogicEngine.Engine.Instance.ChangeMainTarget(ChosenOne);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done && GameLogicEngine.Engine.Instance.world.CurrentLevel >= 2;
    }
    #endregion

    #region Fields
    bool done;
    public float delay = 0f;
    public GameObject InfoPanel;
    private Enemy ChosenOne;
    public RectTransform Helper;
    public Canvas MainCanvas;
    public Camera MainCamera;
    #endregion
}
