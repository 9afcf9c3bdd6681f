/*
 * Serializable pairing of a price kind with the icon shown for it.
 */
using System;
using UnityEngine;

[Serializable]
public class CurrencyDesc
{
    public enum PriceType
    {
        ADS,
        ResearchPoints,
        HardCurrency,
        Purchase
    }

    public PriceType Type;
    public Sprite CurrencyIcon;


}
