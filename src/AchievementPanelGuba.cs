using GameLogicEngine;
using UnityEngine;
using TMPro;

public class AchievementPanelGuba : MonoBehaviour
{
    public TextMeshProUGUI Value;
    public TextMeshProUGUI Total;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // Counts are read only when the panel is enabled, not while it stays open.
        Value.text = Engine.Instance.Achievements.GetCurrentCount().ToString();
        Total.text = Engine.Instance.Achievements.GetTotalCount().ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
