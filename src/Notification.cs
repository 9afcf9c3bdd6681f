/*
 * Notification types that are held in queues by priority and react when taken. Achievement and
 * ads-chest notifications open their panel or pay out, then remove themselves from the
 * notification panel. Boss-item and level-up notifications hand their queue to the congratulation
 * panel. A boss-item notification may also take itself as soon as it is marked arrived, when no
 * other boss item is queued and nothing else blocks it.
 */
using System;
using GameLogicEngine;


public abstract class Notification
{
    public enum Priority
    {
        LevelUp,
        BossItem,
        AdsChest,
        Achievement,
        /// <summary>
        /// As the last member, its value of 4 equals the number of real priorities.
        /// </summary>
        _NUM_OF_ENUMS_
    }

    public Priority priority;

    /// <summary>
    /// Receives the queue the notification came from, which the boss-item and level-up handlers
    /// pass on to the congratulation panel.
    /// </summary>
    public abstract void OnTake(NotificationQueue queue);

    public Notification(Priority p)
    {
        priority = p;
    }
}

public class AchievementNotification: Notification
{
    public double Reward;
    public string Title;
    public string Desc;
    public ActorStatistics.Items Type;
    public int Level;

    public AchievementNotification(double reward, string title, string desc, ActorStatistics.Items type, int level ) : base (Priority.Achievement)
    {
        this.Reward = reward;
        this.Title = title;
        this.Desc = desc;
        this.Type = type;
        this.Level = level;
    }

    public override void OnTake(NotificationQueue queue)
    {
        CongratulationPanel.Instance.Achievement(this);

        NotificationPanel.Instance.RemoveNotification(this);
    }
}

public class AdsChestNotification : Notification
{
    public AdsChestNotification() : base(Priority.AdsChest) { }

    public override void OnTake(NotificationQueue queue)
    {
        // A money chest pays out directly; any other chest type opens the chest panel instead.
        if (Engine.Instance.ADS_INFO.LastChest == GameLogicEngine.ADSInfo.ChestType.Money)
        {
            double UpgradeCost = Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(1);
            // A third of the upgrade cost, rounded down: a cost of 1000 drops 333.
            double DropMoney = System.Math.Floor(UpgradeCost / 3);
            UIParticleManager.Instance.CreateCurrencyUIparticles(DropMoney, 5.0f, 1, 0.0f, NotificationPanel.Instance.transform, UIParticleManager.CurrencyType.Money);
            // Unlocks the chest and records that the last offer was accepted.
            Engine.Instance.ADS_INFO.ChestLocked = false;
            Engine.Instance.ADS_INFO.LastTimeAccept = true;
        }
        else
        {
            AdsChestPanel.Instance.Init();
        }

        NotificationPanel.Instance.RemoveNotification(this);
    }
}

public class BossItemNotification: Notification 
{
    public InventoryItem Item;
    public bool Arrived = false;

    public BossItemNotification(InventoryItem item) : base(Priority.BossItem) 
    {
        this.Item = item;
    }

    public override void OnTake(NotificationQueue queue)
    {
        CongratulationPanel.Instance.BossBox(queue);
    }

    public void SetArrived() 
    {
        Arrived = true;
        // Subtracting one and comparing with zero means the boss-item queue holds exactly one
        // entry. The congratulation panel must also be inactive, no boss tickets may remain and
        // the null element overload must be off.
        if (0 == (NotificationPanel.Instance.GetQueueLenth(Notification.Priority.BossItem)-1)
            && !CongratulationPanel.Instance.isActive()
            && 0 == Engine.Instance.BossTickets
            && !Engine.Instance.Player.NullElementOverloadOn
            ) 
        {
            this.OnTake(NotificationPanel.Instance.GetQueue(Notification.Priority.BossItem));
        }
    }
}

public class LevelUpNotification : Notification
{
    public LevelUpReward reward;

    public LevelUpNotification() : base(Priority.LevelUp) { }

    public override void OnTake(NotificationQueue queue)
    {
        // The reward must be set before the notification is taken; prize types without a case do
        // nothing.
        switch (reward.type)
        {
            case LevelUpReward.PrizeType.Ability:
                CongratulationPanel.Instance.LevelUp_RewardAbility(queue);
                break;
            case LevelUpReward.PrizeType.AbilityUpgrade:
                CongratulationPanel.Instance.LevelUp_RewardAbilityUpgrade(queue);
                break;
            case LevelUpReward.PrizeType.Medal:
                CongratulationPanel.Instance.LevelUp_RewardMedal(queue);
                break;
            case LevelUpReward.PrizeType.Officer:
                CongratulationPanel.Instance.LevelUp_RewardOfficer(queue);
                break;
            case LevelUpReward.PrizeType.HardCurrency:
                CongratulationPanel.Instance.LevelUp_RewardGems(queue);
                break;
        }
    }
}
