/*
 * Serializable entry pairing an icon, localized offer text and currency type.
 */
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class AdsChestpanelDesc
{
	public Sprite Icon;

	public LocalizedString OfferShortDesc;

	public UIParticleManager.CurrencyType CurrencyType;
}
