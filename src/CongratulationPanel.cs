/*
 * Shows one reward popup at a time on a single shared panel. Each public show method calls Prepare
 * to reset every child, fills the title, descriptions, prize text and icon for its kind of reward,
 * and activates the panel. It then stores a closure in ActionOnIconClick that grants or records
 * the reward, removes the notification and saves or schedules a save. The UI click handlers only
 * invoke whatever closure was stored last. Queue-driven methods read the head item queue.queue[0].
 * The boss-box flow shows itself again while items remain, and the tokens prestige flow chains
 * into the null-elements one.
 */
using GameLogicEngine;
using I2.Loc;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Panel for congratulation reward queue, etc
/// </summary>
public class CongratulationPanel : MonoBehaviour
{
    /// <summary>
    /// Lazy singleton accessor: returns the cached instance, otherwise searches the scene with
    /// FindObjectOfType. That search skips inactive objects, so it can return null while the
    /// panel's GameObject is inactive and nothing has been cached yet.
    /// </summary>
    public static CongratulationPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<CongratulationPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Sets instance, prepares onStart
    /// </summary>
    void Start()
    {
        // Keeps an instance already cached by the Instance getter instead of overwriting it, so
        // the first registration wins.
        if (_instance == null)
        {
            _instance = this;
        }

        // Prepare hides every child and deactivates the panel, so the panel stays hidden until a
        // show method is called.
        Prepare();
    }

    private static CongratulationPanel _instance;

    [Header("Childrens and components")]
    public TextMeshProUGUI Title;
    public TextMeshProUGUI Description1;
    public TextMeshProUGUI Description2;
    public TextMeshProUGUI PrizeSize;
    public TextMeshProUGUI SkillName;
    public TextMeshProUGUI SkillDescription;
    public TextMeshProUGUI RewardCounterText;
    public Image IconButton;
    /// <summary>
    /// Closure run when the icon is clicked; each show method replaces it, and the boss-box flow
    /// swaps it for a second stage from inside itself.
    /// </summary>
    System.Action ActionOnIconClick;
    /// <summary>
    /// Run by OnPanelClick only when set; Prepare clears it along with the icon action.
    /// </summary>
    System.Action ActionOnPanelClick;

    [Header("Prefabs")]
    public Transform SkillUiParticelPrefab;
    public Transform InventoryItemParticlePrefab;

    [Header("Sprites")]
    public Sprite MedalRewardSprite;
    public Sprite GemsRewardSprite;
    public Sprite TokensRewardSprite;
    public Sprite NullElementsRewardSprite;

    [Header("Other")]
    public GameObject ShopPanel;

    void Update()
    {
    }

    /// <summary>
    /// Checks if active
    /// </summary>
    /// <returns>If panel gameobject is active</returns>
    public bool isActive()
    {
        // activeSelf reports the panel's own flag only, whatever the state of its parents.
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Disable all childrens and elements
    /// </summary>
    public void Prepare()
    {
        //Clear action
        //---------------------------------
        ActionOnIconClick = null;
        // Clearing both actions first means a click that arrives after a reset does nothing until
        // a show method installs a new closure.
        ActionOnPanelClick = null;
        //---------------------------------

        Title.enabled = false;
        Description1.enabled = false;
        Description2.enabled = false;
        SkillName.enabled = false;
        PrizeSize.enabled = false;
        SkillDescription.enabled = false;
        RewardCounterText.enabled = false;
        // The icon is hidden by deactivating its whole GameObject, and the panel itself is
        // deactivated last; each show method then re-enables only the elements it fills.
        IconButton.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// UI on panel click
    /// </summary>
    public void OnPanelClick()
    {
        // The null check is needed because Prepare leaves both actions null.
        if (ActionOnPanelClick != null) ActionOnPanelClick();
    }

    /// <summary>
    /// UI on Icon click
    /// </summary>
    public void OnIconClick()
    {
        if (ActionOnIconClick != null) ActionOnIconClick();
    }

    /// <summary>
    /// Takes a pooled UIParticle for the given prefab, spawned at the origin, then Init3D places it
    /// at position with the value floored, e.g. 12.9 becomes 12.
    /// </summary>
    void CreateUIParticles(double value, Vector3 position, Transform ParticlePrefab)
    {
        UIParticle uiParticle = FastPoolManager.GetPool(ParticlePrefab, true).FastInstantiate<UIParticle>(Vector3.zero);

        // Skips initialisation when the pool hands back no particle.
        if (uiParticle != null)
        {
            uiParticle.Init3D(position, Math.Floor(value));
        }
    }

    /// <summary>
    /// Boss-item reward popup
    /// </summary>
    /// <param name="queue"></param>
    public void BossBox(NotificationQueue queue)
    {
        // The stat is recorded on every showing, including each re-show for the next queued boss
        // item.
        GameLogicEngine.Engine.Instance.AddRewardStat("Boss item");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationBossBox, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        // The queue must hold at least one notification, because index 0 is the item shown. The
        // cast with as gives null for any other notification type.
        BossItemNotification WorkNotification = queue.queue[0] as BossItemNotification;
        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.VICTORY_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.Congratulations;
        Description2.enabled = true;
        Description2.text = ScriptLocalization.GUI.FoundEqupment;
        IconButton.gameObject.SetActive(true);
        IconButton.sprite = queue.QueueSprite;

        // The counter appears only with two or more pending items and includes the one on screen,
        // e.g. three queued items show the label followed by 3.
        if (queue.queue.Count > 1)
        {
            RewardCounterText.enabled = true;
            RewardCounterText.text = ScriptLocalization.GUI.RewardsToOpen + " " + queue.queue.Count;
        }

        //Activate panel
        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // First click reveals the item: it swaps the box sprite for the item's icon, counts a
            // chest as opened, and installs the second stage below, so collecting takes two
            // clicks.
            IconButton.sprite = WorkNotification.Item.Desc.value.ItemIcon;
            GameLogicEngine.Engine.Instance.Player.AddStats(ActorStatistics.Items.ChestOpend, 1);

            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.DefaultReward, GUIAudioManager.Chanel.Congratulations);

            // Second click collects the item and either moves on to the next queued item or
            // closes.
            ActionOnIconClick = delegate
            {
                //Proccess award
                UIParticleManager.Instance.CreateInventoryItemParticle(IconButton.transform, WorkNotification.Item);
                // The queue count is checked only after this removal, so whatever remains in the
                // queue decides the branch below.
                NotificationPanel.Instance.RemoveNotification(WorkNotification);

                // Saving is scheduled with a 0.1 delay instead of run at once.
                SaveLoader.Instance.SheduleSave(0.1f);

                //If queue is not empty - restart panel with next reward
                if (queue.queue.Count > 0)
                {
                    // Showing again runs Prepare and installs fresh closures for the new head
                    // item, and it repeats the stat and the sound.
                    BossBox(queue);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            };
        };
        //---------------------------------
    }

    /// <summary>
    /// Ads chest popup
    /// </summary>
    /// <param name="value"></param>
    /// <param name="desc"></param>
    public void AdsChestReward(double value, AdsChestpanelDesc desc)
    {
        // Not queue-based: no notification is removed and no reward stat is recorded.
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationAdsChest, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.REWARD_LABEL;
        Description2.enabled = true;
        Description2.text = ScriptLocalization.GUI.AdsRewardDescription;
        IconButton.gameObject.SetActive(true);
        IconButton.sprite = desc.Icon;

        // XP rewards show no number; every other currency shows the value formatted by
        // ConvertToString.
        if (desc.CurrencyType != UIParticleManager.CurrencyType.XP)
        {
            PrizeSize.enabled = true;
            PrizeSize.text = EngineUtilities.ConvertToString(value);
        }

        //Activate panel
        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // Gems are added here, as their particles only play a sound. The panel closes on the
            // first click.
            if (desc.CurrencyType == UIParticleManager.CurrencyType.Gems)
                Engine.Instance.Player.AddHardCurrency(value, false);
            // Runs for every currency type, after the gem credit above when the reward is gems.
            UIParticleManager.Instance.CreateCurrencyUIparticles(value, 10, 3, 0.1f, IconButton.transform, desc.CurrencyType, 1f, 0f, true);
            SaveLoader.Instance.SheduleSave(0.1f);

            // The panel closes after a single click.
            gameObject.SetActive(false);
        };
        //---------------------------------
    }

    /// <summary>
    /// Level up popup upgrade skill 
    /// </summary>
    /// <param name="queue"></param>
    public void LevelUp_RewardAbilityUpgrade(NotificationQueue queue)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Level up: ability upgrade");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationLevelUp, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        // The queue must be non-empty; the head item is the reward shown and removed on click.
        LevelUpNotification WorkNotification = queue.queue[0] as LevelUpNotification;

        // Here reward.prize is read as a skill id; other level-up methods read the same field as
        // an amount or an officer index.
        int SkillID = WorkNotification.reward.prize;

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.LEVEL_UP_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.UpgradeModule;

        AbilityDesc ability = SkillManager.Instance.GetAbility(SkillID);

        // Uses UnityEngine.Object's bool conversion, which is false for null or destroyed objects.
        // With no ability found, the panel stays hidden from Prepare, yet the click action below
        // is still installed.
        if (ability)
        {
            SkillDescription.enabled = true;
            SkillDescription.text = ability.UpgradeDesc;

            SkillName.enabled = true;
            SkillName.text = ability.Name;

            IconButton.gameObject.SetActive(true);
            IconButton.sprite = ability.Icon;

            gameObject.SetActive(true);
        }

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.DefaultReward, GUIAudioManager.Chanel.Congratulations);

            //Upgrade ability
            SkillManager.Instance.UpgradeSkill(SkillID);

            // The particle is created after the upgrade and uses the ability looked up when the
            // popup opened.
            UIParticleManager.Instance.CreateSkillUIParticle(IconButton.transform, ability);

            NotificationPanel.Instance.RemoveNotification(WorkNotification);

            // Saves immediately instead of scheduling, so the skill change is written before the
            // panel closes.
            SaveLoader.Instance.Save(false);

            // Unlike the boss-box flow, this does not open the next queued notification.
            gameObject.SetActive(false);

        };
        //---------------------------------
    }

    /// <summary>
    /// Level up popup activate new skill
    /// </summary>
    /// <param name="queue"></param>
    public void LevelUp_RewardAbility(NotificationQueue queue)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Level up: new ability");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationLevelUp, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        LevelUpNotification WorkNotification = queue.queue[0] as LevelUpNotification;

        // reward.prize is read as the id of the skill to activate.
        int SkillID = WorkNotification.reward.prize;

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.LEVEL_UP_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.NewModule;

        AbilityDesc ability = SkillManager.Instance.GetAbility(SkillID);
        if (ability)
        {
            SkillDescription.enabled = true;
            // Shows the ability's base Desc, whereas the upgrade popup shows UpgradeDesc.
            SkillDescription.text = ability.Desc;

            SkillName.enabled = true;
            SkillName.text = ability.Name;

            IconButton.gameObject.SetActive(true);
            IconButton.sprite = ability.Icon;

            gameObject.SetActive(true);
        }

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.DefaultReward, GUIAudioManager.Chanel.Congratulations);

            //Open ability
            SkillManager.Instance.ActivateSkill(SkillID);

            // The particle uses the ability fetched when the popup opened.
            UIParticleManager.Instance.CreateSkillUIParticle(IconButton.transform, ability);

            NotificationPanel.Instance.RemoveNotification(WorkNotification);

            SaveLoader.Instance.Save(false);

            gameObject.SetActive(false);
        };
        //---------------------------------
    }

    /// <summary>
    /// Level up popup medal reward
    /// </summary>
    /// <param name="queue"></param>
    public void LevelUp_RewardMedal(NotificationQueue queue)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Level up: medal");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationLevelUp, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        LevelUpNotification WorkNotification = queue.queue[0] as LevelUpNotification;

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.LEVEL_UP_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.RewardMedal;

        IconButton.gameObject.SetActive(true);
        // Uses the fixed medal sprite, and no prize number is shown for medals.
        IconButton.sprite = MedalRewardSprite;

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.DefaultReward, GUIAudioManager.Chanel.Congratulations);

            // The medal amount goes only to the particle call with the Medals type; this closure
            // credits nothing directly, unlike the gems popup.
            UIParticleManager.Instance.CreateCurrencyUIparticles(WorkNotification.reward.prize, 1, 1, 0, IconButton.transform, UIParticleManager.CurrencyType.Medals, 0f, 0f, false);

            NotificationPanel.Instance.RemoveNotification(WorkNotification);

            // Scheduled save, unlike the immediate saves in the skill and officer popups.
            SaveLoader.Instance.SheduleSave(0.1f);

            gameObject.SetActive(false);
        };
        //---------------------------------
    }

    /// <summary>
    /// Level up popup officer reward
    /// </summary>
    /// <param name="queue"></param>
    public void LevelUp_RewardOfficer(NotificationQueue queue)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Level up: officer");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationLevelUp, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        LevelUpNotification WorkNotification = queue.queue[0] as LevelUpNotification;

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.LEVEL_UP_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.RewardOfficer;

        IconButton.gameObject.SetActive(true);
        // reward.prize is used as an index into Player.Officers, so it must be in range of that
        // collection.
        IconButton.sprite = Engine.Instance.Player.Officers[WorkNotification.reward.prize].GetDesc().Icon;

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.DefaultReward, GUIAudioManager.Chanel.Congratulations);

            // Upgrades the officer at the same index, read again at click time.
            Engine.Instance.Player.Officers[WorkNotification.reward.prize].UpgradeOfficer();

            NotificationPanel.Instance.RemoveNotification(WorkNotification);

            SaveLoader.Instance.Save(false);

            gameObject.SetActive(false);
        };
        //---------------------------------
    }

    /// <summary>
    /// Level up popup gems reward
    /// </summary>
    /// <param name="queue"></param>
    public void LevelUp_RewardGems(NotificationQueue queue)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Level up: gems");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationLevelUp, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        LevelUpNotification WorkNotification = queue.queue[0] as LevelUpNotification;

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.LEVEL_UP_LABEL;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.RewardGems;

        IconButton.gameObject.SetActive(true);
        IconButton.sprite = GemsRewardSprite;

        PrizeSize.enabled = true;
        // Shown with a plain ToString, not the ConvertToString formatting used for other amounts.
        PrizeSize.text = WorkNotification.reward.prize.ToString();

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // Gems are credited here before the particles are spawned; the particle call gets
            // false as its last argument.
            GameLogicEngine.Engine.Instance.Player.AddHardCurrency(WorkNotification.reward.prize, false);

            UIParticleManager.Instance.CreateCurrencyUIparticles(WorkNotification.reward.prize, 30, 1, 0, IconButton.transform, UIParticleManager.CurrencyType.Gems, 0f, 0f, false);

            NotificationPanel.Instance.RemoveNotification(WorkNotification);

            SaveLoader.Instance.SheduleSave(0.1f);

            gameObject.SetActive(false);
        };
        //---------------------------------
    }

    /// <summary>
    /// new player ability popup tokens reward
    /// </summary>
    public void Prestige_Tokens()
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Prestige tokens");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationPrestige, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.ReturnInfoPanelTitle;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.Congratulations;
        Description2.enabled = true;
        Description2.text = ScriptLocalization.GUI.YouHaveGotTokens;
        IconButton.gameObject.SetActive(true);
        IconButton.sprite = TokensRewardSprite;

        PrizeSize.enabled = true;
        // Shows the pending tokens read with Get; they are taken on click with Drop.
        PrizeSize.text = EngineUtilities.ConvertToString(Engine.Instance.Player.PreTokens.Get());

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // Drop supplies the token amount handed to the particle call, which gets true as its
            // last argument. No save is scheduled in this closure.
            UIParticleManager.Instance.CreateCurrencyUIparticles(Engine.Instance.Player.PreTokens.Drop(), 30, 1, 0, IconButton.transform, UIParticleManager.CurrencyType.Tokens, 1f, 0f, true);

            // Deactivating before the chained call is harmless, since Prestige_NullElements runs
            // Prepare and activates the panel again.
            gameObject.SetActive(false); //Deactivate panel

            // A null-elements popup follows only when a positive pending amount remains.
            if (Engine.Instance.Player.PreNullElements.Get() > 0)
            {
                Prestige_NullElements();
            }
        };
        //---------------------------------
    }

    /// <summary>
    /// new player ability popup null elements reward
    /// </summary>
    public void Prestige_NullElements()
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Prestige null elements");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationPrestige, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.ReturnInfoPanelTitle;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.GUI.Congratulations;
        Description2.enabled = true;
        Description2.text = ScriptLocalization.GUI.YouHaveGotNullElements;

        IconButton.gameObject.SetActive(true);
        IconButton.sprite = NullElementsRewardSprite;

        PrizeSize.enabled = true;
        // Shows the pending amount read with Get; it is taken with Drop on click.
        PrizeSize.text = EngineUtilities.ConvertToString(Engine.Instance.Player.PreNullElements.Get());

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // Adds the value returned by Drop on the pending null elements to the player's
            // NullElements.
            Engine.Instance.Player.NullElements.Add(Engine.Instance.Player.PreNullElements.Drop());

            SaveLoader.Instance.SheduleSave(0.1f);
            gameObject.SetActive(false); //Deactivate panel
        };
        //---------------------------------
    }

    /// <summary>
    /// Thanks for purchase popup for billing
    /// </summary>
    /// <param name="icon"></param>
    /// <param name="value"></param>
    public void ThanksForPurchase(Sprite icon, double value)
    {
        // The shop panel is hidden first so this popup is not shown alongside it.
        ShopPanel.SetActive(false);

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationPrestige, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        Title.enabled = true;
        Title.text = ScriptLocalization.GUI.SUCCESS_LABEL;
        Description2.enabled = true;
        Description2.text = ScriptLocalization.GUI.ThanksForPurchase;

        // With a value of zero or less, no prize number is shown.
        if (value > 0)
        {
            PrizeSize.enabled = true;
            PrizeSize.text = EngineUtilities.ConvertToString(value);
        }

        IconButton.gameObject.SetActive(true);
        IconButton.sprite = icon;

        gameObject.SetActive(true);

        // Saves as soon as the popup opens rather than on click.
        SaveLoader.Instance.Save(false);

        // The click only plays a sound and closes; no reward is granted here.
        ActionOnIconClick = delegate
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationAdsChest, GUIAudioManager.Chanel.Congratulations);
            gameObject.SetActive(false); //Deactivate panel
        };
    }

    /// <summary>
    /// Achievement popup
    /// </summary>
    /// <param name="achievement"></param>
    public void Achievement(AchievementNotification achievement)
    {
        GameLogicEngine.Engine.Instance.AddRewardStat("Achievement");

        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CongratulationAchievements, GUIAudioManager.Chanel.Congratulations);
        Prepare();

        Title.enabled = true;
        Title.text = achievement.Title;
        Description1.enabled = true;
        Description1.text = ScriptLocalization.Achievements.AchievementGained;
        Description2.enabled = true;
        Description2.text = achievement.Desc;

        IconButton.gameObject.SetActive(true);
        // Always shows the gems sprite, because the achievement reward is paid in gems.
        IconButton.sprite = GemsRewardSprite;

        PrizeSize.enabled = true;
        // The reward is shown with a plain ToString.
        PrizeSize.text = achievement.Reward.ToString();

        gameObject.SetActive(true);

        //Setup action
        //---------------------------------
        ActionOnIconClick = delegate
        {
            // Only when AddHardCurrency returns true is the achievement marked received, saved and
            // animated; otherwise the panel still closes without registering it.
            if (Engine.Instance.Player.AddHardCurrency(achievement.Reward, false))
            {
                GameLogicEngine.Engine.Instance.Achievements.RegisterAchievementReceive(achievement.Type, achievement.Level);
                SaveLoader.Instance.Save(false); //Save gem value

                UIParticleManager.Instance.CreateCurrencyUIparticles(achievement.Reward, 30, 1, 0, IconButton.transform, UIParticleManager.CurrencyType.Gems, 0f, 0f, false);
            }

            gameObject.SetActive(false);
        };
        //---------------------------------
    }
}
