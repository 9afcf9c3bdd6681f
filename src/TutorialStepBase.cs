/*
 * Holds the shared Wait, Process, Done state machine for each tutorial step, driven by Unity's
 * Update. In Wait, a step that is not disabled polls CheckTrigger, reports StepNum and calls
 * OnStepTrigger. In Process it polls ProcessStep and then reports the elapsed time and StepNum +
 * 999. DoneState ends a step either way and deactivates its GameObject, which stops further
 * Updates. Save and Load persist finished step numbers. The static UILayer, TutorialActive and
 * LastStepDone are shared by all steps.
 */
using UnityEngine;

public abstract class TutorialStepBase : MonoBehaviour
{


    protected enum States
    {
        Wait,
        Process,
        Done
    }

    public int StepNum = 0;

    private string StepKey;
    protected States state = States.Wait;
    /// <summary>
    /// Shared by all steps; the first InitializeStep call finds it and switches it off.
    /// </summary>
    public static TutorialUILayer UILayer;

    public bool isDisabled = false;
	public static bool TutorialActive = false;
	public bool TrackAsFinish = false;
	public float TriggeredTime = 0.0f;

    private static float LastStepDone = 0;

    public int MaxLevelRun = 1000;

    protected abstract void OnStepTrigger();
    protected abstract void OnInit();
    protected abstract void OnStepDone(bool skip);
    protected abstract bool CheckTrigger();
    protected abstract bool ProcessStep();

    /// <summary>
    /// Added to StepNum for the completion report; for example, step 4 reports 1003.
    /// </summary>
    int step_num_done_offset = 999;

    void Start()
    {
    }

    /// <summary>
    /// Must run before the step can react to events, because subclasses register their listeners in
    /// OnInit.
    /// </summary>
    public void InitializeStep()
    {
        if (UILayer == null)
        {
            UILayer = FindObjectOfType<TutorialUILayer>();
            if (UILayer != null)
            {
                UILayer.gameObject.SetActive(false);
            }
        }
        OnInit();
    }

    protected void DoneState()
    {
        // skip is passed as true on both the finish path and the skip path.
        OnStepDone(skip: true);
        state = States.Done;
        gameObject.SetActive(false);
		TutorialActive = false;
        UpdateLastStepDone();
    }

    public static float GetLastStepDone()
    {
        return LastStepDone;
    }

    public static void UpdateLastStepDone()
    {
        LastStepDone = Time.time;
    }

    void Update()
    {
        switch (state)
        {
            case States.Wait:
                if (!isDisabled && CheckTrigger())
                {
                    StatEngine.Instance.TutorialStep(this.StepNum);
					TutorialActive = true;
					// Unscaled time is used, so the delay reported at completion ignores the time
					// scale.
					TriggeredTime = Time.unscaledTime;
                    OnStepTrigger();
                    state = States.Process;
                }
                break;
            case States.Process:
                if (ProcessStep())
                {
                    // Step 1000 reports no delay but still sends its +999 completion code, 1999.
                    if (this.StepNum != 1000)
                    {
						StatEngine.Instance.TutorialStepDelay(this.StepNum, Time.unscaledTime - TriggeredTime);
                    }
                    StatEngine.Instance.TutorialStep(this.StepNum + step_num_done_offset);

					if(TrackAsFinish)
					{
						StatEngine.Instance.TutorialStep(DevToDev.TutorialState.Finish);
					}

					DoneState();
                }
                break;
        }
    }

    public void Save(ref SaveDesc save)
    {
        // Only Done steps are written, so a step that is waiting or in Process starts again after
        // a load.
        if (state == States.Done)
        {
            save.TutorialStepsDone.Add(StepNum);
        }
    }

    public void Load(SaveDesc save)
    {
        var count = save.TutorialStepsDone.Count;
        for (int i = 0; i < count; i++)
        {
            if (save.TutorialStepsDone[i] == StepNum)
            {
                DoneState();
                break;
            }
        }

        if (state != States.Done)
        {
            // A step not found in the save is also retired once LevelsRun exceeds MaxLevelRun;
            // with the default of 1000, 1001 runs end it.
            if (GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.LevelsRun) > MaxLevelRun)
            {
                DoneState();
            }
        }
    }
}
