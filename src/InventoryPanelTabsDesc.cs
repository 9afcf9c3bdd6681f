/*
 * Serializable pair of a tab's icon image and header text, set up in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using GameLogicEngine;

[Serializable]
public class InventoryPanelTabsDesc
{	
	public Image TabIcon;
    public TextMeshProUGUI TabHeader;
}
