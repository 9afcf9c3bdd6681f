/*
 * Introduces ability slot 0 on level 0 once enemies have warped in at progress 2 or more.
 * Triggering gives the player the ability in desc, and four chained taps follow: the routine,
 * summary and wave panels, then the skill button. OnInit hides the control panel and skill button
 * until the last tap. OnStepDone restores them, so they reappear whether the step finishes or is
 * skipped.
 */
using GameLogicEngine;
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class TutorialStep4 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;
    public GameObject ControlPanel;
    public RectTransform SkillButton;
    public AbilityDesc desc;

    public GameObject RoutinePanel;
    public GameObject AbilitySummaryPanel;
    public GameObject AbilityWavePanel;

    protected override bool CheckTrigger()
    {
		// Checked every frame while waiting: leaving level 0 ends the step through DoneState,
		// which also runs OnStepDone and grants the ability.
		if(GameLogicEngine.Engine.Instance.world.CurrentLevel != 0)
		{
			DoneState();
			return false;
		}
        return trigger && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        EngineSupportClass.dispatcher.AddListener(EngineSupportEventHandler);

        // These stay hidden until the final tap or until OnStepDone shows them again.
        ControlPanel.SetActive(false);
        SkillButton.gameObject.SetActive(false);
    }

    protected override void OnStepDone(bool skip)
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventHandler);
        // The ability is given only if slot 0 is still Closed, which covers a skip before
        // OnStepTrigger ever ran.
        if (GameLogicEngine.Engine.Instance.Player.Abilities[0].CurrentState == AbilitySlot.AbilityStates.Closed)
        {
            GameLogicEngine.Engine.Instance.Player.ChangeAbility(0, desc);
        }

        ControlPanel.SetActive(true);
        SkillButton.gameObject.SetActive(true);
        SkillButton.GetComponent<SkillButton>().Init();
    }

    protected override void OnStepTrigger()
    {
        // Slot 0 is filled before the button's Init, so Init runs with the ability already in
        // place.
        GameLogicEngine.Engine.Instance.Player.ChangeAbility(0, desc);
        SkillButton.GetComponent<SkillButton>().Init();

        UILayer.Init(() => Click1(), 0.5f, null);
        RoutinePanel.SetActive(true);
    }
    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        RoutinePanel.SetActive(false);
        AbilitySummaryPanel.SetActive(true);

        UILayer.Init(() => Click2(), 0.5f, null);
    }
    private void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        AbilitySummaryPanel.SetActive(false);
        AbilityWavePanel.SetActive(true);

        UILayer.Init(() => Click3(), 0.5f, null);
    }
    private void Click3()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 300);
        AbilityWavePanel.SetActive(false);

        // The highlight is set one frame later, after the last panel has been hidden; the flag
        // keeps other steps from taking the layer in that frame.
        TutorialUILayer.UILayerIsOn = true;
        Timing.RunCoroutine(StepStrigger());      
    }
    /// <summary>
    /// Runs as a MEC coroutine and resumes on the frame after Click3. It sets the skill-button
    /// highlight and then shows the controls.
    /// </summary>
    private IEnumerator<float> StepStrigger()
    {
        yield return Timing.WaitForOneFrame;
        UILayer.Init(() => Click4(), 0.5f, SkillButton);
        ControlPanel.SetActive(true);
        SkillButton.gameObject.SetActive(true);
    }

    private void Click4()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 400);
        // Forwards the tap to the skill button's own OnClick, as if the player had pressed it.
        SkillButton.GetComponent<SkillButton>().OnClick();
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

    void EngineSupportEventHandler(int e)
    {
        if (e == (int)EngineSupportClass.EventTypes.EnemiesWarpInEnd)
        {
            var level_zero = GameLogicEngine.Engine.Instance.world.CurrentLevel == 0;
            // Needs progress of 2 or more; for example, an EnemiesWarpInEnd at progress 1 leaves
            // the step waiting for a later event.
            var enough_progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress >= 2;
            if (level_zero && enough_progress)
            {
                trigger = true;
            }
        }
    }
}
