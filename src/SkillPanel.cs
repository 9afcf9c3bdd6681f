/*
 * Listens to the player's first three ability slots. When any slot reports Open, it initializes
 * and shows the button for every slot not in the Closed state. Buttons must hold at least three
 * entries, matched by index to Abilities.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPanel : MonoBehaviour {

    public SkillButton[] Buttons;

	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < 3; ++i)
        {
            GameLogicEngine.Engine.Instance.Player.Abilities[i].dispatcher.AddListener(AbilityEventHandler);            
        }
	}

    void OnDestroy()
    {
        for (int i = 0; i < 3; ++i)
        {
            GameLogicEngine.Engine.Instance.Player.Abilities[i].dispatcher.RemoveListener(AbilityEventHandler);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void AbilityEventHandler(int type)
    {
        switch ((GameLogicEngine.AbilitySlot.EventTypes)type)
        {
            case GameLogicEngine.AbilitySlot.EventTypes.Open:
                for (int i = 0; i < 3; ++i)
                {
                    // All three slots are rechecked on every Open, so buttons already shown are
                    // initialized again.
                    if (GameLogicEngine.Engine.Instance.Player.Abilities[i].CurrentState != GameLogicEngine.AbilitySlot.AbilityStates.Closed)
                    {
                        Buttons[i].Init();
                        Buttons[i].gameObject.SetActive(true);
                    }
                }
                break;
            default:
                break;
        }

    }
}
