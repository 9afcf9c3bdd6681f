/*
 * Inspector entry tying several system languages to one localization code.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageMap
{
    public string LanguageCode;
    public SystemLanguage[] Languages;
}
