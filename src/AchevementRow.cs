/*
 * Shows one achievement as a panel row: title, three stars, reward, goal text and a progress bar.
 * On first enable it looks up the achievement for Type, subscribes OnReach to that achievement's
 * dispatcher and redraws the row. Each frame Update redraws the progress only while the level is
 * below 3 and the progress has changed. At level 3 OnReach gives the row its finished look, and
 * OnDestroy removes the listener.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Строка ачивки на панели
/// </summary>
public class AchevementRow : MonoBehaviour
{
    /// <summary>
    /// Тип
    /// </summary>
    public ActorStatistics.Items Type;

    /// <summary>
    /// Три звезды 
    /// </summary>
    public Image[] Stars;
    /// <summary>
    /// GrayStar marks a level not yet reached and BlueStar a reached one. GoldStar replaces all
    /// three once the achievement is complete.
    /// </summary>
    public Sprite GrayStar;
    public Sprite GoldStar;
    public Sprite BlueStar;

    /// <summary>
    /// имя
    /// </summary>
    public TextMeshProUGUI Name;

    /// <summary>
    /// Описание опцианально
    /// </summary>
    public TextMeshProUGUI Description1;

    /// <summary>
    /// Описание
    /// </summary>
    public TextMeshProUGUI Description2;

    /// <summary>
    /// Награда
    /// </summary>
    public TextMeshProUGUI Reward;

    /// <summary>
    /// Бар
    /// </summary>
    public EnergyBar Bar;
    public Image BarImage;
    public Sprite GoldBar;

    /// <summary>
    /// RewardArea
    /// </summary>
    public GameObject RewardArea;

    /// <summary>
    /// Looked up once and kept across disable and enable, so the listener is added only once.
    /// </summary>
    Achievement WorkAchievement;
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Starting at -1 makes the first UpdateProgressBar call write the text and bar, unless the
    /// progress itself is -1.
    /// </summary>
    double old_value = -1;
    private void Update()
    {
        // Level 3 is the last; after it the bar stays at the 1 that OnReach set.
        if (WorkAchievement.CurrentLevel < 3)
            UpdateProgressBar();
    }

    private void UpdateProgressBar()
    {
        // The comparison skips the text and bar writes on frames where progress is unchanged.
        if (old_value != WorkAchievement.GetProgress())
        {
            old_value = WorkAchievement.GetProgress();
            Description2.text = EngineUtilities.ConvertToString(old_value) + " / " + EngineUtilities.ConvertToString(WorkAchievement.GetGoal());
            // Progress 40 against a goal of 100 gives a fill of 0.4.
            Bar.ValueF = (float)(old_value / WorkAchievement.GetGoal());
        }
    }


    private void OnEnable()
    {
        if (WorkAchievement == null)
        {
            WorkAchievement = Engine.Instance.Achievements.GetAchievement(Type); // ищем ачивку в герое
            WorkAchievement.dispatcher.AddListener(OnReach);
        }

        // OnReach ignores its argument; this call redraws the row for the current level each time
        // it is enabled.
        OnReach(0);  // текущий уровень открытия 
    }

    private void OnDestroy()
    {
        if (WorkAchievement != null)
            WorkAchievement.dispatcher.RemoveListener(OnReach);
    }

    private void OnReach(int msg)
    {
        Name.text = WorkAchievement.Title; // заполнение имени 

        for (int i = 0; i < 3; i++) // заполнение звездочек
        {
            // Star i turns blue once more than i levels are reached, so level 2 gives blue, blue,
            // gray.
            Stars[i].sprite = (WorkAchievement.CurrentLevel > i) ? BlueStar : GrayStar;
        }
        if (WorkAchievement.CurrentLevel < 3)
        {
            // заполнение наград
            Reward.text = WorkAchievement.GetReward().ToString();

            // Описание, цель
            Description1.text = WorkAchievement.Desc + EngineUtilities.ConvertToString(WorkAchievement.GetGoal());

            // The first call after enabling always redraws, because old_value still differs from
            // the progress.
            UpdateProgressBar();
        }
        else
        {
            Bar.ValueF = 1;
            // Finished state: a full gold bar, three gold stars, the reward area hidden and the
            // progress text cleared.
            Description1.text = I2.Loc.ScriptLocalization.Achievements.AchievementAllreadyReceived;
            RewardArea.SetActive(false);
            for (int i = 0; i < 3; i++)
                Stars[i].sprite = GoldStar;
            BarImage.sprite = GoldBar;
            Description2.text = string.Empty;
        }
    }
}
