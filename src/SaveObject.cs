using System.Collections.Generic;
using System;
using UnityEngine;

using GameLogicEngine;

[Serializable]
public class AchievementSaveDesc
{
	public GameLogicEngine.ActorStatistics.Items WhatToHandle;
	public int CurrentLevel;
}

/// <summary>
/// The whole player save: currencies, statistics, inventory, world progress, notifications,
/// achievements, tutorial and purchases.
/// </summary>
[Serializable]
public class SaveDesc
{
	// basic currencies
	public double Money;
	public double HardCurrency;
	public double Tokens;
	public double PreTokens;

	// other currencies
	public double XP;				    // not spendable, only for increase the level
	public double OfficerMedals;			// not spendable, receive after every boss fight win
	public double ShieldRepairs;		// not spendable, increase after every world
	public double NullElements;
	public double PreNullElements;
	public double HyperdriveTickets;

	// other saved variables
	public ActorStatistics SessionStats = new ActorStatistics();   // statistics for current session
	public ActorStatistics TotalStats = new ActorStatistics();     // overall gameplay statistics 
	public ActorStatistics LocationStats = new ActorStatistics();  // statistics for current location ( Target(monster)->Level(6)->World)

	public int PlayerLevel;						// current player level
	public int CommandPoints;					// DON'T USED!
	public float TotalTimeInGame;               // total time spend in game

	public List<InventoryItemSaveDesc> inventory = new List<InventoryItemSaveDesc> ();			// current player's weapons

	public List<string> Abilities = new List<string>();						// currently added abilities

	public Dictionary<int, int> Officers = new Dictionary<int, int>();

	// world
	public int WorldLevel;				                // all levels [0...9] ALWAYS SYNC WITH Engine::CurrentLevelIndex
	public int WorldLevelProgress;		            // current level progress [0...5]

	// notifications
	public List<InventoryItemSaveDesc> BossItemNotifications = new List<InventoryItemSaveDesc>();			    // DON'T USED!
	public List<LevelUpReward> LevelUpNotifications = new List<LevelUpReward>();			                            // level up notifications
	public List<EscortShipSaveDesc> EscortShips = new List<EscortShipSaveDesc>();								// DON'T USED!
	/// <summary>
	/// A HashSet, so each bonus id is stored once.
	/// </summary>
	public HashSet<int> BonusesSaled = new HashSet<int>();	// id's of removed bonuses

	public ADSInfo ADS_INFO = new ADSInfo();
	/// <summary>
	/// Stamped with the current UTC time when created and again on Clear.
	/// </summary>
	public DateTime SaveTime = DateTime.UtcNow;         // for bonus income calculation

	// achievenments
	public List<AchievementSaveDesc> Achievenemts = new List<AchievementSaveDesc>(); // DON'T USED!
	public Dictionary<ActorStatistics.Items, List<int> > ReceivedAchievements = new Dictionary<ActorStatistics.Items, List<int> >();

	// tutorial
	public List<int> TutorialStepsDone = new List<int>();
	public bool StarterKitConsumed = false;              // starter kit (inventory0 + abilities)

	// purchases
	public List<string> PurchasesCache = new List<string>();

	/// <summary>
	/// Lists and sets are emptied in place, and statistics are reset through Drop(false).
	/// ReceivedAchievements and the ADS_INFO fields other than LastLevel are left unchanged.
	/// </summary>
	public void Clear()		// clear with the set of zero
	{
		this.Money					= 0;
		this.HardCurrency			= 0;
		this.Tokens					= 0;
		this.PreTokens				= 0;
		this.XP						= 0;
		this.OfficerMedals			= 0;
		this.ShieldRepairs			= 0;
		this.NullElements			= 0;
		this.PreNullElements		= 0;
		this.HyperdriveTickets		= 0;
		this.SessionStats.Drop(false);
		this.TotalStats.Drop(false);
		this.LocationStats.Drop(false);
		this.PlayerLevel			= 0;
		this.CommandPoints			= 0;
		this.TotalTimeInGame		= 0;
		this.inventory.Clear ();
		this.Abilities.Clear();
		this.Officers.Clear ();
		this.WorldLevel				= 0;
		this.WorldLevelProgress		= 0;
		this.BossItemNotifications.Clear();
		this.LevelUpNotifications.Clear ();
		this.EscortShips.Clear();
		this.BonusesSaled.Clear();
		this.ADS_INFO.LastLevel		= 0;
		this.SaveTime				= DateTime.UtcNow;
		this.Achievenemts.Clear();
		this.TutorialStepsDone.Clear ();
		this.StarterKitConsumed		= false;
        this.PurchasesCache.Clear();
    }

};
