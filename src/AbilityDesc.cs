/*
 * Ability settings asset (timings, strength modifier, localized texts, icon, three sound samples)
 * plus a bridge that keeps an ability id and turns it into the asset through the game config on
 * demand. The level counter starts at zero internally, and GetLevel reports it one higher.
 */
using UnityEngine;
using GameLogicEngine;

[CreateAssetMenu(menuName = "Game/Configs/Ability")]
public class AbilityDesc : ScriptableObject
{
    public int ID;
    public float ActivationDuration;
    public float CooldownDuration;
    public float AbilityStrenghtModif;

    public I2.Loc.LocalizedString Name;
    public I2.Loc.LocalizedString Desc;
    public I2.Loc.LocalizedString UpgradeDesc;
    public Sprite Icon;

    [Header("SFX data")]
    public AudioSampleDescriptor Sample1;
    public AudioSampleDescriptor Sample2;
    public AudioSampleDescriptor Sample3;

    
    /// <summary>
    /// Private and without SerializeField, so Unity does not save it and LevelUp changes only the
    /// loaded instance.
    /// </summary>
    private int Level;

    public static AbilityDesc Create(string id)
    {
        return GameConfig.Instance.GetAbilityDesc(id);
    }

    public void LevelUp()
    {
        Level++;
    }

    public int GetLevel()
    {
        // An internal 0 reads as level 1, and after two LevelUp calls it reads 3.
        return Level + 1;
    }
}

public class AbilityDescBridge
{
    private AbilityDesc cache;
    public string ID;
    public AbilityDescBridge(string id)
    {
        ID = id;
        cache = AbilityDesc.Create(id);
    }
    public AbilityDesc value
    {
        get { return (AbilityDesc)this; }
    }
    public static explicit operator AbilityDesc(AbilityDescBridge i)
    {
        // Unity's object truth test is false for null or destroyed objects, so a failed lookup is
        // retried with the stored ID on the next conversion.
        return i.cache ? i.cache : (i.cache = AbilityDesc.Create(i.ID));
    }
}
