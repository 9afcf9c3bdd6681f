/*
 * Teaches the skill manager once TriggerButton is interactable: highlight the manager button and
 * press it, wait five frames, highlight TriggerButton and press it, then highlight and press the
 * close button. The skill button is hidden in OnInit and revealed by Click2, which hides its
 * placeholder and calls Init on it. Click3 hides the manager, sets done and sets PrevStepTrigger
 * on TutorialStepSkill2 so that step can fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;
using GameLogicEngine;

public class TutorialStepSkill : TutorialStepBase
{
	#region Methods
	protected override bool CheckTrigger()
	{
        return TriggerButton.interactable && !(TutorialUILayer.UILayerIsOn) && !(TimeTool.isPauseOn());
	}

	protected override void OnInit()
	{
        skill_button.gameObject.SetActive(false);
	}

	protected override void OnStepDone(bool skip)
	{
		// Repeats Click2's reveal, so the skill button ends up shown and initialized once
		// OnStepDone runs, even if Click2 never did.
		this.SkillManagerButton.interactable = true;
        skill_button.gameObject.SetActive(true);
        SkillButton3Placeholder.SetActive(false);
        skill_button.GetComponent<SkillButton>().Init();
	}

	protected override void OnStepTrigger()
	{
		this.SkillManagerButton.interactable = true;
		UILayer.Init(() => Click1(), 0.5f, SkillManagerButtonRT);
	}

	private void Click1()
	{
		StatEngine.Instance.TutorialStep(StepNum+100);
		this.SkillManagerButton.onClick.Invoke();
        // The next highlight is armed from the coroutine rather than here, giving the opened panel
        // five frames first.
        Timing.RunCoroutine(WaitForFrameUpdate());
	}

    IEnumerator<float> WaitForFrameUpdate()
    {//update skills panel
        for (int i = 0; i < 5; ++i)
        {
            yield return Timing.WaitForOneFrame;
        }
        UILayer.Init(() => Click2(), 0.5f, TriggerButtonRT);
    }

    private void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+200);
        TriggerButton.onClick.Invoke();
        skill_button.gameObject.SetActive(true);
        SkillButton3Placeholder.SetActive(false);
        skill_button.GetComponent<SkillButton>().Init();
        UILayer.Init(() => Click3(), 0.5f, CloseButton);
    }

    private void Click3()
    {
		StatEngine.Instance.TutorialStep(StepNum+300);
        CloseButton.GetComponent<Button>().onClick.Invoke();
        Manager.gameObject.SetActive(false);
        done = true;
        NextStep.PrevStepTrigger = true;
    }

	protected override bool ProcessStep()
	{
		return done;
	}
	#endregion

	#region Fields
    public Button TriggerButton;
	bool done;
    public Button SkillManagerButton;
    public SkillManager Manager;
    public RectTransform TriggerButtonRT;
    public RectTransform SkillManagerButtonRT;
    public RectTransform CloseButton;
    public SkillButton skill_button;
    public GameObject SkillButton3Placeholder;
    public TutorialStepSkill2 NextStep;
	#endregion
}
