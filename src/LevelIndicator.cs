/*
 * Displays one slot of the level strip: the level number on ordinary levels, or a boss icon on
 * boss levels. Every 30th level uses the big boss icon and its optional light instead. LevelOffset
 * picks the level relative to the current one, and LevelProgressPanel calls LevelUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIndicator : MonoBehaviour
{
    public int LevelOffset;
    public TMPro.TextMeshProUGUI LevelNum;
    public Image BossIcon;
    public Image BigBossIcon;
    public Image BigBossLight;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void LevelUpdate()
    {
        int CurrentLevel = GameLogicEngine.Engine.Instance.world.CurrentLevel + LevelOffset;
        // Targets at zero or below leave the widgets as they were.
        if (CurrentLevel > 0)
        {
            if (GameLogicEngine.Engine.Instance.world.GetLevelByIndex(CurrentLevel).isBossLevel(CurrentLevel))
            {
                // Levels 29 and 59 give a multiple of 30 and show the big boss; a boss on level 14
                // shows the normal icon.
                bool big_boss = ((CurrentLevel + 1) % 30 == 0);
                BigBossIcon.enabled = big_boss;
                if (BigBossLight != null) BigBossLight.enabled = big_boss;
                BossIcon.enabled = !big_boss;
                LevelNum.enabled = false;
            }
            else
            {
                LevelNum.text = CurrentLevel.ToString();                
                BossIcon.enabled = false;
                BigBossIcon.enabled = false;
                if (BigBossLight != null) BigBossLight.enabled = false;
                LevelNum.enabled = true;
            }
        }
    }
}
