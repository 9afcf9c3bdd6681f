/*
 * Keeps a row of LevelIndicator slots in step with the current level. It refreshes them in Start
 * and whenever EngineSupportClass dispatches UpdateProgressPanel. Each slot whose offset level is
 * above zero is shown and refreshed; the others are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelProgressPanel : MonoBehaviour
{
    public LevelIndicator[] Indicators;

    // Use this for initialization
    void Start()
    {
        EngineSupportClass.dispatcher.AddListener(EngineSupportEventsHandler);
        UpdateLevels();
    }

    void OnDestroy()
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventsHandler);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void UpdateLevels()
    {
        // On level 0 every slot keeps its current state.
        if (GameLogicEngine.Engine.Instance.world.CurrentLevel == 0)
            return;
        foreach (var l in Indicators)
        {
            int CurrentLevel = GameLogicEngine.Engine.Instance.world.CurrentLevel + l.LevelOffset;
            // For example, current level 1 with offset -1 gives 0, so that slot is hidden.
            if (CurrentLevel > 0)
            {
                if (!l.gameObject.activeSelf)
                {
                    l.gameObject.SetActive(true);
                }
                l.LevelUpdate();
            }
            else
            {
                l.gameObject.SetActive(false);
            }
        }
    }

    void EngineSupportEventsHandler(int event_type)
    {
        switch ((EngineSupportClass.EventTypes)event_type)
        {
            case EngineSupportClass.EventTypes.UpdateProgressPanel:
                UpdateLevels();
                break;
            default:
                break;
        }
    }
}
