using UnityEngine;
using I2.Loc;

/// <summary>
/// Shows the name of the current level; EngineSupportClass sets it at each level change, and a
/// language change shows it again in the new language.
/// </summary>
public class LevelNameIndicator : MonoBehaviour
{
    private static LevelNameIndicator _instance;
    public static LevelNameIndicator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelNameIndicator>();
            }

            return _instance;
        }
    }

    public TMPro.TextMeshProUGUI LevelName;
    private LocalizedString levelName;

    public void Init(LocalizedString name)
    {
        levelName = name;
        UpdateText();
    }

    public void UpdateText()
    {
        LevelName.text = levelName;
    }
}
