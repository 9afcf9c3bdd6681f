/*
 * Gathers every TutorialStepBase below this object and initialises each one, then forwards save
 * and load to them in child order. Init is lazy and guarded, so Save or Load called before Start
 * still finds the steps, and no step is initialised twice.
 */
using UnityEngine;
using GameLogicEngine;

public class TutorialEngine : MonoBehaviour
{
    TutorialStepBase[] steps;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        if (steps != null)
        {
            return;
        }

        steps = GetComponentsInChildren<TutorialStepBase>();

        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].InitializeStep();
        }
    }

    public void Save(ref SaveDesc save)
    {
        Init();

        for (int i = 0; i < steps.Length; i++)
        {
            var item = steps[i];
            item.Save(ref save);
        }
    }

    public void Load(SaveDesc save)
    {
        Init();

        for (int i = 0; i < steps.Length; i++)
        {
            var item = steps[i];
            item.Load(save);
        }
    }
}
