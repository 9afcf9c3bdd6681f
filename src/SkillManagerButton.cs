/*
 * One selectable ability in the skill manager. It shows the ability's icon, name and up to five
 * level stars, and highlights its border while the ability sits in slot SlotID. A click asks the
 * player to put this ability into that slot. Activate makes the button usable and refreshes the
 * stars; while the button is not interactable, no stars are lit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillManagerButton: MonoBehaviour {

    public AbilityDesc Ability;
    public int SlotID;
    public Image AbilityIcon;
    public Button button;
    public TMPro.TextMeshProUGUI AbilityName;
    public Image Border;
    public Sprite BorderActive;
    public Sprite BorderPassive;
    public GameObject[] Stars;
    /// <summary>
    /// The initial 5 is overwritten by UpdateStars in Start.
    /// </summary>
    private int Level = 5;

	// Use this for initialization
	void Start ()
    {
        // Replaced by GameConfig's desc with the same ID, so the reference comparison in isActive
        // matches the engine's instance.
        Ability = GameConfig.Instance.GetAbilityDesc(Ability.ID); // in case of swapping desc (by components)
        AbilityIcon.sprite = Ability.Icon;
        AbilityName.text = Ability.Name;
        GameLogicEngine.Engine.Instance.Player.dispatcher.AddListener(PlayerEventsHandler);
        UpdateStars();
    }

    void OnDestroy()
    {
        GameLogicEngine.Engine.Instance.Player.dispatcher.RemoveListener(PlayerEventsHandler);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The border is polled every frame because PlayerEventsHandler does nothing.
        Border.sprite = isActive() ? BorderActive : BorderPassive;
    }

    public void UpdateStars()
    {
        Level = button.interactable ? Ability.GetLevel() : 0;
        // Stars needs at least five entries; levels above 5 light all five.
        for (int i = 0; i < 5; ++i)
        {
            Stars[i].SetActive(i < Level);
        }
    }

    private bool isActive()
    {
        // A reference comparison against the desc fetched in Start.
        return GameLogicEngine.Engine.Instance.Player.Abilities[SlotID].WorkAbility != null
            && GameLogicEngine.Engine.Instance.Player.Abilities[SlotID].WorkAbility.value == Ability;
    }

    public void OnClick()
    {
        if (!isActive())
        {
            // The sound plays only when switching abilities, but ChangeAbility runs even if this
            // ability is already active.
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.SkillChange, GUIAudioManager.Chanel.Common);
        }
        GameLogicEngine.Engine.Instance.Player.ChangeAbility(SlotID, Ability);
    }

    void PlayerEventsHandler(int type)
    {
    }

    public void Activate()
    {
        button.interactable = true;
        Border.sprite = BorderPassive;
        UpdateStars();
    }
}
