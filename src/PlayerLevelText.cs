/*
 * Shows the player's level followed by the localized LEVEL word. It is drawn once in Start and
 * again whenever the player dispatcher reports LevelUp; other player events are ignored.
 */
using GameLogicEngine;
using UnityEngine;

public class PlayerLevelText : MonoBehaviour
{
    TMPro.TextMeshProUGUI text;

	// Use this for initialization
	void Start ()
    {
        // The text must be fetched before the first UpdateText and before subscribing, since the
        // handler writes to it.
        text = GetComponent<TMPro.TextMeshProUGUI>();
        UpdateText();

        Engine.Instance.Player.dispatcher.AddListener(OnLevelUp);
	}

    void OnDestroy()
    {
        Engine.Instance.Player.dispatcher.RemoveListener(OnLevelUp);
    }

    public void OnLevelUp(int type)
    {
        if ((PlayerActor.EventTypes) type == PlayerActor.EventTypes.LevelUp)
        {
            UpdateText();
        }
    }

    public void UpdateText()
    {
        text.text = Engine.Instance.Player.GetPlayerLevel() + " " + I2.Loc.ScriptLocalization.Inventory.LEVEL;
    }
}
