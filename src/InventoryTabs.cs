/*
 * Drives one tab of a tab strip through three looks taken from Descs, indexed by the TabState
 * value. Selecting a tab sets every other non-inactive tab to Unselected, shows this tab's header
 * and opens its content, going through ITabContent when the content object has one and toggling
 * the object otherwise. Tabs reach each other only through the OtherTabs array.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameLogicEngine;


public class InventoryTabs : MonoBehaviour {

    public enum TabState
    {
        Inactive,
        Selected,
        Unselected
    }

    private Button itsButton;
    public TabState CurrentState = TabState.Inactive;
    public TextMeshProUGUI HeaderText;
    public GameObject ItemList;
    public Image IconRef;
    private Image BackRef;

    public InventoryTabsStateDesc[] Descs;
    public InventoryTabs[] OtherTabs;

    void Start ()
    {
        // Applies the inspector-set state at startup so sprites, header and content match it.
        SetState(CurrentState);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Button entry point: plays the switch sound, then selects this tab.
    /// </summary>
    public void SetActive()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.TabsSwitch, GUIAudioManager.Chanel.Common);

        SetState(TabState.Selected);
    }

    public void SetState(TabState state)
    {
        SetState((int)state);
    }

    /// <summary>
    /// Descs needs an entry for every TabState value, since the int is used directly as the array
    /// index.
    /// </summary>
    public void SetState(int state)
    {
        // Components are fetched lazily because another tab may call SetState on this one before
        // its Start has run.
        if ( itsButton == null)
        {
            itsButton = GetComponent<Button>();
        }
        if (BackRef == null)
        {
            BackRef = GetComponent<Image>();
        }

        CurrentState = (TabState)state;

        InventoryTabsStateDesc stateDesc = Descs[state];
        BackRef.sprite = stateDesc.BackSprite;
        if ( IconRef != null)
        {
            IconRef.sprite = stateDesc.IconSprite;
        }
        itsButton.interactable = stateDesc.Interactable;

        if ((TabState)state == TabState.Selected)
        {
            foreach (InventoryTabs tab in OtherTabs)
            {
                // Inactive tabs keep their look; the call uses the Unselected branch, so it never
                // loops back into other tabs.
                if (tab.CurrentState != InventoryTabs.TabState.Inactive)
                {
                    tab.SetState(TabState.Unselected);
                }
            }

            HeaderText.gameObject.SetActive(true);
            if (ItemList != null)
            {
                // Content implementing ITabContent handles its own showing; a plain object is
                // simply activated.
                ITabContent content = ItemList.GetComponent<ITabContent>();
                if (content != null)
                {
                    content.Open();
                }
                else
                {
                    ItemList.SetActive(true);
                }
            }
        }
        else
        {
            HeaderText.gameObject.SetActive(false);
            if (ItemList != null)
            {
                ITabContent content = ItemList.GetComponent<ITabContent>();
                if (content != null)
                {
                    content.Close();
                }
                else
                {
                    ItemList.SetActive(false);
                }
            }
        }
    }
}

[Serializable]
public class InventoryTabsStateDesc
{
    public Sprite BackSprite;
    public Sprite IconSprite;
    public bool Interactable;
}
