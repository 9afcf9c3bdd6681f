/*
 * Spawns pooled UI particles for rewards: currency amounts, loot boxes, items and skills. Currency
 * amounts go through CreateCurrencyUIparticles, which splits the amount into timed groups. Each
 * group is then split into a particle count derived from auto_time, and each particle gets a
 * whole-number share. Instance finds the scene object on first access and fills the handler
 * dictionary, keyed by GameObject name, that GetHandler reads.
 */
using Forge3D;
using GameLogicEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Менеджер создания частиц UI
/// </summary>
public class UIParticleManager : MonoBehaviour
{
    private static UIParticleManager _instance;

    /// <summary>
    /// UIParticleArriveHandlers
    /// </summary>
    public UIParticleArriveHandler[] ArriveHandlers;

    /// <summary>
    /// Типы валюты для анимации у боксов
    /// </summary>
    public enum CurrencyType
    {
        Money,
        XP,
        Tokens,
        PreTokens,
        Gems,
        Medals
    }

    /// <summary>
    /// Singleton
    /// </summary>
    public static UIParticleManager Instance
    {
        get
        {
            // Init runs only when the instance is first found, so the handler dictionary is filled
            // once.
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIParticleManager>();
                _instance.Init();
            }
            return _instance;
        }
    }

    [Header("UI Particle Prefabs")]
    public Transform BossBoxUIParticle;
    public Transform InventoryItemUIParticle;
    public Transform AdsChestUIParticle;
    public Transform SkillUIParticle;
    public Transform MoneyUIParticle;
    public Transform XPUIParticle;
    public Transform MedalUIParticle;
    public Transform GemsUIParticle;
    public Transform TokensUIParticle;
    public Transform PreTokensUIParticle;

    /// <summary>
    /// Инициализация
    /// </summary>
    private void Init()
    {
        // Собираем обработчики в очередь
        foreach (UIParticleArriveHandler handler in ArriveHandlers)
        {
            // Dictionary.Add throws on a duplicate key, so each handler GameObject needs a unique
            // name.
            Handler.Add(handler.gameObject.name, handler);
        }
    }
    /// <summary>
    /// Очереди обработчиков
    /// </summary>
    Dictionary<string, UIParticleArriveHandler> Handler = new Dictionary<string, UIParticleArriveHandler>();
    /// <summary>
    /// Получаем обработчик по имени
    /// </summary>
    public UIParticleArriveHandler GetHandler(string name)
    {
        // The indexer throws KeyNotFoundException for a name that no handler registered.
        return Handler[name];
    }

    private RND rnd = new RND();

    /// <summary>
    /// Создаем UIParticles для валюты
    /// </summary>
    public void CreateCurrencyUIparticles(double value, float auto_time, int MaxSplitGroups, float GroupsSplitDelay, Transform SpawnPosition, CurrencyType type, float BlowCoeff = 1.0f, float StartDelay = 0, bool sound = false)
    {
        Transform UIParticlePrefab = null;

        switch (type)
        {
            case CurrencyType.Money:
                if (sound) GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchMoney, GUIAudioManager.Chanel.ResourcesBlow);
                UIParticlePrefab = MoneyUIParticle;
                break;
            case CurrencyType.XP:
                if (sound) GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchXP, GUIAudioManager.Chanel.ResourcesBlow);
                UIParticlePrefab = XPUIParticle;
                break;
            case CurrencyType.Gems:
                if (sound) GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchGems, GUIAudioManager.Chanel.ResourcesBlow);
                UIParticlePrefab = GemsUIParticle;
                break;
            // Tokens and PreTokens play the same MuchRP sound, and Medals plays none.
            case CurrencyType.PreTokens: 
                if (sound) GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchRP, GUIAudioManager.Chanel.ResourcesBlow);
                UIParticlePrefab = PreTokensUIParticle;
                break;
            case CurrencyType.Tokens:
                if (sound) GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchRP, GUIAudioManager.Chanel.ResourcesBlow);
                UIParticlePrefab = TokensUIParticle;
                break;
            case CurrencyType.Medals:
                UIParticlePrefab = MedalUIParticle;
                break;
        }

        // With a value of 10 and 3 groups, value_div is 3, group 0 gets 10 - 6 = 4 and groups 1
        // and 2 get 3 each, for a total of 10. Group i is timed at StartDelay + GroupsSplitDelay *
        // i.
        var value_div = Math.Floor(value / MaxSplitGroups);
        for (int i = 0; i < MaxSplitGroups; i++)
        {
            // The copy gives each lambda its own index; the loop variable i is a single variable
            // shared by every iteration.
            int group = i;
            F3DTime.time.AddTimer(StartDelay + GroupsSplitDelay * i, 1, () =>
            {
                double groupValue = group == 0 ? value - value_div * (MaxSplitGroups - 1) : value_div;
                CreateCurrencyUIParticles(groupValue, auto_time, SpawnPosition, UIParticlePrefab, BlowCoeff);
            });
        }        
    }

    /// <summary>
    /// Создаем UIParticles для валюты.
    /// </summary>
    private void CreateCurrencyUIParticles(double value, float auto_time, Transform position,
                                           Transform UIParticlePrefab, float BlowCoeff)
    {
        // t = auto_time / 30 is clamped to 0..1, so step runs smoothly from 0.3 at auto_time 0 to
        // 30 at auto_time 30 or more. The base count is then 3 up to 63, plus a random term scaled
        // by a third of that count.
        float step = Mathf.SmoothStep(0.3f, 30f, auto_time / 30f);
        int ParticleCounter = (int)(step * 2) + 3;
        ParticleCounter += (int)(rnd.NormalDistribution11() * ParticleCounter / 3);
        // The cap keeps every share at least 1: a value of 2 gives at most 2 particles, and a
        // value below 1 gives none.
        if (ParticleCounter > value) ParticleCounter = (int)value;

        SplitValueToParticles(ParticleCounter, value, position, UIParticlePrefab, BlowCoeff);
    }

    /// <summary>
    /// Разделяем значение и создаём соответствующее количество частиц
    /// </summary>
    private void SplitValueToParticles(int ParticleCounter, double value, Transform position, Transform UIParticlePrefab, float BlowCoeff)
    {
        // A count below 1, from a small value or a negative random term, spawns nothing.
        if (ParticleCounter >= 1)
        {
            // Whole shares; the first particle takes the rest, so the shares add up to the value.
            var value_div = Math.Floor(value / ParticleCounter);
            for (int i = 0; i < ParticleCounter; i++)
            {
                // A value of 10 over 4 particles gives 2 each, with the first particle taking 4.
                CreateUIParticles(i == 0 ? value - value_div * (ParticleCounter - 1) : value_div, position, UIParticlePrefab, BlowCoeff);
            }
        }
    }

    /// <summary>
    /// Возвращает координаты у объекта RectTransform, расчитывая его центр из ноликов
    /// </summary>
    Vector3[] corners = new Vector3[4];
    private Vector3 CalcRectTransformCenter(RectTransform rect)
    {
        rect.GetWorldCorners(corners);
        // Unity returns the corners as bottom-left, top-left, top-right and bottom-right, so the
        // midpoint of corners 0 and 2 is the rect's center.
        return corners[0] + (corners[2] - corners[0]) * 0.5f;
    }

    /// <summary>
    /// Создаем UIParticles и инициализируем ихв зависимости от типа отображения
    /// </summary>
    private void CreateUIParticles(double value, Transform position, Transform ParticlePrefab, float BlowCoeff)
    {
        // Pooled instances start at the origin and are reparented under this manager keeping their
        // local values, so the 2D positions below are relative to it.
        UIParticle particle = FastPoolManager.GetPool(ParticlePrefab).FastInstantiate<UIParticle>(Vector3.zero);

        if (particle != null)
        {
            if (particle.transform.parent != transform)
            {
                particle.transform.SetParent(transform, false);
            }
            particle.BlowCoeff = BlowCoeff;

            // A RectTransform source passes its localPosition to Init2D, and any other transform
            // passes its world position to Init3D.
            if (position is RectTransform)
            {
                // Floor drops any fraction that the first share still carries.
                particle.Init2D(position.localPosition, Math.Floor(value));
            }
            else
            {
                particle.Init3D(position is RectTransform ? CalcRectTransformCenter(position as RectTransform) : position.position, Math.Floor(value));
            }
        }
    }

    /// <summary>
    /// Создает частицы от бокса с добычей
    /// </summary>
    public void CreateBossBoxParticles(InventoryItem result, Vector3 position)
    {
        // Unlike currency particles, loot, item and skill particles are not reparented, and pass 0
        // as the value.
        UIParticle particle = FastPoolManager.GetPool(BossBoxUIParticle).FastInstantiate<UIParticle>(Vector3.zero);
        if (particle != null)
        {
            particle.Init3D(position, result);
        }
    }

    /// <summary>
    /// Создает частицы от бокса с добычей за просмотр видеорекламы
    /// </summary>
    public void CreateAdsChestParticle(Vector3 position)
    {
        UIParticle particle = FastPoolManager.GetPool(AdsChestUIParticle).FastInstantiate<UIParticle>(Vector3.zero);
        if (particle != null)
        {
            particle.Init3D(position, 0);
        }
    }

    /// <summary>
    /// Создает добычу
    /// </summary>
    public void CreateInventoryItemParticle(Transform position, InventoryItem item)
    {
        UIParticle particle = FastPoolManager.GetPool(InventoryItemUIParticle).FastInstantiate<UIParticle>(Vector3.zero);
        if (particle != null)
        {
            particle.Init2D(position.localPosition, 0, item.Desc.value.ItemIcon, item);
        }
    }

    /// <summary>
    /// Создает скилл
    /// </summary>
    public void CreateSkillUIParticle(Transform position, AbilityDesc ability)
    {
        UIParticle particle = FastPoolManager.GetPool(SkillUIParticle).FastInstantiate<UIParticle>(Vector3.zero);
        if (particle != null)
        {
            particle.Init2D(position.localPosition, 0, ability.Icon);
        }
    }
}
