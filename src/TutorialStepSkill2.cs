/*
 * Once TutorialStepSkill has handed over and its object is inactive, shows one panel and then a
 * jump description panel, each dismissed by a tap anywhere, and finishes. With no handover and
 * that object inactive it marks itself done instead; finishing makes StoreButton interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepSkill2 : TutorialStepBase
{
    #region Methods
    protected override bool CheckTrigger()
    {
        if (!PrevStepTrigger && !TutorialStep.gameObject.activeSelf)
        {
            done = true;
        }
        return PrevStepTrigger && !TutorialStep.gameObject.activeSelf && !(TutorialUILayer.UILayerIsOn);
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
        StoreButton.interactable = true;
    }

    protected override void OnStepTrigger()
    {
        TutorialPanel.SetActive(true);
        // A null target means a tap anywhere dismisses the panel after the half-second delay.
        UILayer.Init(() => Click(), 0.5f, null);
    }

    private void Click()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        TutorialPanel.SetActive(false);
        TutorialPanelJumpDescription.SetActive(true);
        UILayer.Init(() => Click2(), 0.5f, null);
    }

    /// <summary>
    /// Unlike the earlier click, this one reports no tutorial stat.
    /// </summary>
    private void Click2()
    {
        TutorialPanelJumpDescription.SetActive(false);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
    #endregion

    #region Fields
    public TutorialStepSkill TutorialStep;
    bool done;
    public GameObject TutorialPanel;
    public GameObject TutorialPanelJumpDescription;
    public Button StoreButton;
    [HideInInspector]
    public bool PrevStepTrigger;
    #endregion

}
