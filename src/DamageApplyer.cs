/*
 * Links a pooled object to a battle actor and turns hits on it into engine damage and on-screen
 * feedback. Init binds the actor and the pool despawn callback clears it; ApplyDamage does nothing
 * while no actor is bound. ApplyDamage acts only in the Battle or BossFight states with positive
 * damage. A hit that is not evaded goes through Engine.ApplyDamage, and a non-null result counts
 * as a kill: it spawns reward particles (plus a timed agony effect and camera for bosses) and sets
 * an explosion pause. Any hit that does not kill shows floating text and a hit pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;
using MEC;
using Forge3D;

public class DamageApplyer : MonoBehaviour, IFastPoolItem
{
    private static RND rnd = new RND();
    public IBattleActor actor;
    public Transform DamageTextPrefab;
    public Transform EvadeTextPrefab;
    public Color DamageTextColor;
    public Color HealTextColor;
    public Color SkillDamageTextColor;
    public Color CritDamage;
    public Transform MoneyTextPrefab;
    public bool MoneySplit = false;
    public Transform BossAgonyPrefab;

    // Update is called once per frame
    void Update ()
    {
    }

    public void SetPause(PauseTool.PauseType type)
    {
        PauseTool.Instance.SetPause(type);
    }

    void OnSpawned()
    {
    }

    void OnDespawned()
    {
        actor = null;
    }

    void Init(GLEDescriptor desc)
    {
        actor = desc.gle_object as IBattleActor;
        if (actor == null)
        {
            Debug.LogError("Can't convert GLE object to IBattleActor");
        }
    }

    /// <summary>
    /// With MoneySplit off, the whole amount is shown at once. Otherwise the amount is shown as
    /// five parts started 0.4 s apart (0, 0.4, 0.8, 1.2 and 1.6 s).
    /// </summary>
    void CreateMoneyAnimation(double money, float auto_time, bool isBoss)
    {
        if (!MoneySplit)
        {
            CreateMoneyText(money);
            UIParticleManager.Instance.CreateCurrencyUIparticles(money, auto_time, 1, 0f, transform, UIParticleManager.CurrencyType.Money, 1f, 0f, isBoss);
        }
        else
        {
            int SplitCounter = 5;
            double money_div = System.Math.Floor(money / SplitCounter);
            for (int i = 0; i < SplitCounter; i++)
            {
                // index copies the loop variable so that each timer callback keeps its own value
                // instead of the shared i.
                int index = i;
                F3DTime.time.AddTimer(0.4f * i, 1, () =>
                {
                    // The first part carries the rounding remainder so the five parts add up to
                    // the total. For money 103: money_div = floor(103/5) = 20, part 0 = 103 - 20*4
                    // = 23, and parts 1 to 4 are 20 each.
                    double part = index == 0 ? money - money_div * (SplitCounter - 1) : money_div;
                    CreateMoneyText(part);
                    // Each part gets a fifth of auto_time, to match the five-way split.
                    UIParticleManager.Instance.CreateCurrencyUIparticles(part, auto_time / 5f, 1, 0f, transform, UIParticleManager.CurrencyType.Money, 1f, 0f, isBoss);
                });
            }
        }
    }

    void CreateMoneyText(double money)
    {
        Vector3 position = gameObject.transform.position;
        // Split texts are moved exactly 5 units in a random direction so that the parts do not
        // stack on one spot.
        if(MoneySplit)
            position += Random.onUnitSphere * 5;
        // Pooled texts spawn at the origin with no parent, and Init then places them. If the pool
        // returns null, no text is shown.
        MoneyText mtext = FastPoolManager.GetPool(MoneyTextPrefab, true).FastInstantiate<MoneyText>(Vector3.zero, Quaternion.identity, null);
        if(mtext!=null)
            mtext.Init(position, EngineUtilities.ConvertToString(money));
    }

    void CreateUIItemParticles(InventoryItem result, Vector3 position, Transform ParticlePrefab)
    {
        UIParticle item = FastPoolManager.GetPool(ParticlePrefab, true).FastInstantiate<UIParticle>(Vector3.zero, Quaternion.identity, null);
        if (item != null)
            item.Init3D(position, result);
    }

    /// <summary>
    /// The notification is queued at once. The chest particles appear only after delay, at the
    /// position tr has at that later moment.
    /// </summary>
    IEnumerator<float> CreateItemChest(InventoryItem result, float delay, Transform tr)
    {
        NotificationPanel.Instance.AddNotification(new BossItemNotification(result));
        yield return Timing.WaitForSeconds(delay);
        UIParticleManager.Instance.CreateBossBoxParticles(result, tr.position);
    }

    /// <summary>
    /// Z value passed to DamageText.Init for each attack kind: secondary 0, main 1 (3 on a crit),
    /// skill 2, any other kind 0.
    /// </summary>
    float GetTextZ(AttackDescriptor desc)
    {
        switch(desc.Type)
        {
            case AttackDescriptor.AttackType.SecondaryAttack:
                return 0f;
            case AttackDescriptor.AttackType.MainAttack:
                return desc.isCrit?3:1;
            case AttackDescriptor.AttackType.Skill:
                return 2f;
            default:
                return 0f;
        }
    }

    void CreateHealText(AttackDescriptor desc)
    {
        string text = "+" + EngineUtilities.ConvertToString(desc.Damage);
        DamageText DText = FastPoolManager.GetPool(DamageTextPrefab, true).FastInstantiate<DamageText>(Vector3.zero, Quaternion.identity, null);
        if(DText != null)
            DText.Init(gameObject, HealTextColor, text, GetTextZ(desc));
    }

    void CreateDamageText(AttackDescriptor desc, Vector3 hit_pos)
    {
        // The skill colour outranks the crit colour, so a critical skill hit still uses
        // SkillDamageTextColor.
        Color ColorToUse = desc.Type == AttackDescriptor.AttackType.Skill ? SkillDamageTextColor : (desc.isCrit ? CritDamage : DamageTextColor);
        string text = desc.isEvade ? I2.Loc.ScriptLocalization.EVADE_MESSAGE : EngineUtilities.ConvertToString(desc.Damage);
        // Evaded hits swap both the text (the localized message) and the prefab (EvadeTextPrefab).
        DamageText DText = FastPoolManager.GetPool(desc.isEvade ? EvadeTextPrefab : DamageTextPrefab, true).FastInstantiate<DamageText>(Vector3.zero, Quaternion.identity, null);
        if (DText != null)
            DText.Init(gameObject, ColorToUse, text, GetTextZ(desc));
    }

    /// <summary>
    /// The Damage field holds the heal amount here. Unlike ApplyDamage, this method has no null or
    /// state check, so it needs a bound actor.
    /// </summary>
    public void DoHeal(AttackDescriptor desc)
    {
        actor.AddHP(desc.Damage);
        CreateHealText(desc);
        ShipStatistics.AddData(desc);
    }

    public void ApplyDamage(AttackDescriptor desc, Vector3 hit_pos)
    {
        if (actor == null)
            return;
        ShipRoot root = actor.GetShipRoot();
        bool kill = false;
        // Hits that arrive outside Battle and BossFight give no text and no pause.
        bool has_engine = Engine.Instance.CurrentState == Engine.JourneyStates.Battle || Engine.Instance.CurrentState == Engine.JourneyStates.BossFight;
        // Zero or negative damage is dropped here, so an evade shows its text only when it arrives
        // with positive Damage.
        if (has_engine && actor != null && desc != null && desc.Damage > 0d)
        {
            bool isboss = actor.isBoss();
            double mhp = actor.GetMaxHP();
            // Evaded hits skip the engine and the statistics and go straight to the text branch
            // below.
            if (!desc.isEvade)
            {
                AttackResultDescriptor result = Engine.Instance.ApplyDamage(desc, actor);
                ShipStatistics.AddData(desc);
                // A non-null result is how the engine reports a kill. A target that survives gets
                // null and only the hit feedback.
                if (result != null)
                {
                    kill = true;
                    ShipStatistics.DelShip(actor);
                    if (isboss)
                    {
                        // With the null-element overload on, the boss death is shortened. The
                        // camera priority is not raised, the effect is removed after one frame,
                        // and the particle calls get their smaller count and zero delays.
                        bool null_element_agony = Engine.Instance.Player.NullElementOverloadOn;
                        // The agony model comes from the BossAgonyPrefab pool under the effects
                        // root, and BossAgonyEffectStop returns it to that same pool.
                        GameObject model = FastPoolManager.GetPool(BossAgonyPrefab, true).FastInstantiate(transform.position, transform.rotation, SceneRoot.Instance.Effects);
                        if(!null_element_agony)
                            GameConfig.Instance.BossAgonyCam.Priority = 200;
                        Timing.RunCoroutine(BossAgonyEffectStop(model, null_element_agony?0f:4f, result));
                        if (result.Money > 0d)
                        {
                            UIParticleManager.Instance.CreateCurrencyUIparticles(result.Money, null_element_agony?10:10, null_element_agony?1:3, 0.1f, model.transform, UIParticleManager.CurrencyType.Money, 1.5f, null_element_agony?0:2, isboss);
                        }
                        if (result.XP > 0d)
                        {
                            UIParticleManager.Instance.CreateCurrencyUIparticles(result.XP, null_element_agony?10:10, null_element_agony?1:3, 0.1f, model.transform, UIParticleManager.CurrencyType.XP, 1.2f, null_element_agony?0f:3f, false);
                        }
                        if (result.Tokens > 0d)
                        {
                            UIParticleManager.Instance.CreateCurrencyUIparticles(result.Tokens, null_element_agony?10:10, 3, 0f, model.transform, UIParticleManager.CurrencyType.PreTokens, 1.5f, null_element_agony?0:4, true);
                        }
                        if (result.Item != null)
                        {
                            // The chest waits the same 4 s as the agony effect, or no time when
                            // the overload is on.
                            Timing.RunCoroutine(CreateItemChest(result.Item, null_element_agony?0f:4f, model.transform));
                        }
                    }
                    else
                    {
                        // Kills of non-boss actors show their money through CreateMoneyAnimation,
                        // which may split it.
                        if (result.Money > 0d)
                        {
                            CreateMoneyAnimation(result.Money, 0f, false);
                        }
                        if (result.XP > 0d)
                        {
                            UIParticleManager.Instance.CreateCurrencyUIparticles(result.XP, 0f, 1, 0.4f, transform, UIParticleManager.CurrencyType.XP, 1f, 0f, false);
                        }
                        if (result.Tokens > 0d)
                        {
                            UIParticleManager.Instance.CreateCurrencyUIparticles(result.Tokens, 30f, 1, 0f, transform, UIParticleManager.CurrencyType.PreTokens, 1f, 0f, true);
                        }
                    }
                    // The explosion pause replaces the hit pause, because kill keeps the branch
                    // below from running.
                    SetPause(PauseTool.PauseType.Explosion);
                }
            }
            if (!kill)
            {
                CreateDamageText(desc, hit_pos);
                if (desc.Type == AttackDescriptor.AttackType.MainAttack)
                    SetPause(desc.isCrit ? PauseTool.PauseType.CriticalHit : PauseTool.PauseType.MainGunHit);
                if (desc.Type == AttackDescriptor.AttackType.Skill)
                    SetPause(PauseTool.PauseType.SkillHit);
            }
        }
    }

    /// <summary>
    /// The coroutine reads NullElementOverloadOn again when it runs. With the overload on, it waits
    /// one frame whatever delay is passed. It then returns the model to the pool and resets the
    /// camera priority.
    /// </summary>
    IEnumerator<float> BossAgonyEffectStop(GameObject model, float delay, AttackResultDescriptor result)
    {
        if(!Engine.Instance.Player.NullElementOverloadOn)
            yield return Timing.WaitForSeconds(delay);
        else
            yield return Timing.WaitForOneFrame;
        FastPoolManager.GetPool(BossAgonyPrefab, true).FastDestroy(model);
        GameConfig.Instance.BossAgonyCam.Priority = 0;
    }

    /// <summary>
    /// Pool callbacks route to OnSpawned and OnDespawned. The despawn path clears actor, so a
    /// reused instance ignores hits until Init binds it again.
    /// </summary>
    public void OnFastInstantiate(FastPool pool)
    {
        OnSpawned();
    }

    public void OnFastDestroy()
    {
        OnDespawned();
    }

    public float GetHPPercent()
    {
        // 0 when no actor is bound.
        return actor == null ? 0f : actor.GetHpPercent();
    }
}
