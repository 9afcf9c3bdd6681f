using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка открытия панели достижений
/// </summary>
public class AchievementsButton : MonoBehaviour
{
    private Button button;
    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!EngineSupportClass.Instance.GameInited)
            return;

        if (Engine.Instance.Achievements.GetCurrentCount() > 0)
        {
            button.interactable = true;
            // Once any achievement is earned, this script enables the button and stops itself, so
            // it never disables the button again.
            enabled = false;
        }
    }
}
