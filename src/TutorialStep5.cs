/*
 * Adds the ability in desc to slot 1 on level 0 once enemies have warped in at progress 4 or more.
 * On trigger the real skill button replaces its placeholder and the torpedo info is shown. Two
 * chained taps follow: the info, then a highlight on the button, which forwards the click. Leaving
 * level 0 while waiting ends the step through DoneState.
 */
using GameLogicEngine;
using UnityEngine;

public class TutorialStep5 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;
    public RectTransform SkillButton;
    public GameObject SkillButtonPlaceholder;
    public AbilityDesc desc;
    public GameObject TorpedoInfo;

    protected override bool CheckTrigger()
    {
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
        // The button stays hidden, with only the placeholder showing, until the step triggers or
        // ends.
        SkillButton.gameObject.SetActive(false);
    }

    protected override void OnStepDone(bool skip)
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventHandler);
        // This runs on finish and on skip alike, so the button is always shown, reinitialised and
        // freed of its placeholder once the step ends.
        SkillButton.gameObject.SetActive(true);
        SkillButton.GetComponent<SkillButton>().Init();
        SkillButtonPlaceholder.SetActive(false);
    }

    protected override void OnStepTrigger()
    {
       
        GameLogicEngine.Engine.Instance.Player.ChangeAbility(1, desc);
        SkillButton.GetComponent<SkillButton>().Init();
        TorpedoInfo.SetActive(true);
        SkillButton.gameObject.SetActive(true);
        SkillButtonPlaceholder.SetActive(false);

        UILayer.Init(() => Click1(), 0.5f, null);
    }
    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        TorpedoInfo.SetActive(false);

        UILayer.Init(() => Click2(), 0.5f, SkillButton);
    }
    private void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        // The highlighted tap is passed on to the button's OnClick, so the player's first use of
        // the ability goes through the button itself.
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
            // The threshold is 4, against 2 for step 4; a progress-3 event leaves this step
            // waiting.
            var enough_progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress >= 4;
            if (level_zero && enough_progress)
            {
                trigger = true;
            }
        }
    }
}
