/*
 * Turns fixed lookup keys into translated text by handing them to
 * LocalizationManager.GetTermTranslation. No property in the class or its nested classes builds
 * text itself. Each one passes a literal key such as "GUI/YesButton" to the one-argument Get,
 * which adds the manager's current IsRight2Left value and forwards both. The nested classes group
 * keys by the text before the slash, so ScriptLocalization.Tutorial.TapToContinue reads
 * "Tutorial/TapToContinue". Nothing is cached or stored, so no call order is needed here, and each
 * read reflects the manager's state at that moment. The other Get overloads take FixForRTL,
 * maxLineLengthForRTL and ignoreNumbers from the caller instead.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	/// <summary>
	/// The class is static, so it has no instance or constructor to set up. Its members are
	/// getter-only static properties that callers read like constants, yet each read performs a
	/// lookup. The keys are string literals, so renaming a property leaves its lookup unchanged.
	/// Editing a string changes which term is read, and nothing checks at compile time that the new
	/// key exists.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// This is the overload that all the properties below go through. The RTL flag is not fixed
		/// when the code is compiled: LocalizationManager.IsRight2Left is read on every call. If
		/// that value changes between two reads of the same property, the two calls pass different
		/// flags to GetTermTranslation.
		/// </summary>
		public static string Get ( string Term )
		{
			// Term is forwarded without any null or empty check, so such values reach
			// GetTermTranslation as given. Whatever that call returns is handed back unchanged,
			// with no fallback or trimming added here.
			return LocalizationManager.GetTermTranslation (Term, LocalizationManager.IsRight2Left);
		}
		
		/// <summary>
		/// This overload lets the caller override the manager's flag. For example,
		/// Get("GUI/YesButton", false) passes false even while IsRight2Left is true, so the caller
		/// alone decides the value sent on.
		/// </summary>
		public static string Get ( string Term, bool FixForRTL  )
		{
			return LocalizationManager.GetTermTranslation (Term, FixForRTL);
		}
		
		/// <summary>
		/// Adds maxLineLengthForRTL, which is passed straight through. This class puts no bound on
		/// it, so zero, negative or very large values reach the manager exactly as the caller gave
		/// them.
		/// </summary>
		public static string Get ( string Term, bool FixForRTL , int maxLineLengthForRTL  )
		{
			return LocalizationManager.GetTermTranslation (Term, FixForRTL, maxLineLengthForRTL);
		}

		/// <summary>
		/// This is the fullest form: all four arguments go to the matching GetTermTranslation
		/// overload in the same order, with no defaults filled in here.
		/// </summary>
		public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers )
		{
			return LocalizationManager.GetTermTranslation( Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers );
		}

		/// <summary>
		/// A C# identifier cannot be "-", so the term "-" is exposed under the name _. It is the
		/// only member whose name shares no text with its key. Keys at this top level have no
		/// category prefix or slash, unlike those in the nested classes.
		/// </summary>
		public static string _ { get { return Get("-"); } }
		/// <summary>
		/// The top-level members call Get unqualified because they sit inside ScriptLocalization
		/// itself. The nested classes spell out ScriptLocalization.Get, and both forms resolve to
		/// the same one-argument overload.
		/// </summary>
		public static string AdditionalSymbols { get { return Get("AdditionalSymbols"); } }
		/// <summary>
		/// This key reads like a font name, but the code treats it as an ordinary term and returns
		/// a string. Nothing here loads or applies a font.
		/// </summary>
		public static string Arial { get { return Get("Arial"); } }
		public static string EVADE_MESSAGE { get { return Get("EVADE_MESSAGE"); } }
		/// <summary>
		/// Like Arial above, this is looked up as text. Any use of the returned string beyond
		/// display depends on the caller and on what the localization data holds for the key.
		/// </summary>
		public static string GameFontTextMeshPro { get { return Get("GameFontTextMeshPro"); } }
		/// <summary>
		/// The value is fetched on demand. If it is read before the manager can resolve the key,
		/// the result is whatever GetTermTranslation returns at that moment, because this getter
		/// neither waits nor retries.
		/// </summary>
		public static string LoadingLabel { get { return Get("LoadingLabel"); } }
		
		/// <summary>
		/// Holds thirty properties: AchievementAllreadyReceived, AchievementGained and fourteen
		/// Title/Desc pairs. A pair shares a stem. For example, BossesKilledTitle reads
		/// "Achievements/BossesKilledTitle" and BossesKilledDesc reads
		/// "Achievements/BossesKilledDesc". Every stem in this class that has a Title also has a
		/// Desc.
		/// </summary>
		public static class Achievements
		{
			/// <summary>
			/// Property names copy the key text after the slash letter for letter. A text search
			/// for a key therefore finds its property, and the reverse also holds.
			/// </summary>
			public static string AchievementAllreadyReceived {get { return ScriptLocalization.Get("Achievements/AchievementAllreadyReceived"); } }
			public static string AchievementGained {get { return ScriptLocalization.Get("Achievements/AchievementGained"); } }
			/// <summary>
			/// The pairs are listed with Desc before Title because the members follow alphabetical
			/// order. The order has no effect on lookups, since each getter stands alone.
			/// </summary>
			public static string BossesKilledDesc {get { return ScriptLocalization.Get("Achievements/BossesKilledDesc"); } }
			public static string BossesKilledTitle {get { return ScriptLocalization.Get("Achievements/BossesKilledTitle"); } }
			public static string ChestOpendDesc {get { return ScriptLocalization.Get("Achievements/ChestOpendDesc"); } }
			public static string ChestOpendTitle {get { return ScriptLocalization.Get("Achievements/ChestOpendTitle"); } }
			public static string FragsDesc {get { return ScriptLocalization.Get("Achievements/FragsDesc"); } }
			public static string FragsTitle {get { return ScriptLocalization.Get("Achievements/FragsTitle"); } }
			public static string InventoryItemsOpendDesc {get { return ScriptLocalization.Get("Achievements/InventoryItemsOpendDesc"); } }
			public static string InventoryItemsOpendTitle {get { return ScriptLocalization.Get("Achievements/InventoryItemsOpendTitle"); } }
			public static string InventoryItemsUpgradeDesc {get { return ScriptLocalization.Get("Achievements/InventoryItemsUpgradeDesc"); } }
			public static string InventoryItemsUpgradeTitle {get { return ScriptLocalization.Get("Achievements/InventoryItemsUpgradeTitle"); } }
			public static string LevelsRunDesc {get { return ScriptLocalization.Get("Achievements/LevelsRunDesc"); } }
			public static string LevelsRunTitle {get { return ScriptLocalization.Get("Achievements/LevelsRunTitle"); } }
			public static string MoneyCollectDesc {get { return ScriptLocalization.Get("Achievements/MoneyCollectDesc"); } }
			public static string MoneyCollectTitle {get { return ScriptLocalization.Get("Achievements/MoneyCollectTitle"); } }
			public static string OfficerMedalsDesc {get { return ScriptLocalization.Get("Achievements/OfficerMedalsDesc"); } }
			public static string OfficerMedalsTitle {get { return ScriptLocalization.Get("Achievements/OfficerMedalsTitle"); } }
			public static string PrestigesDesc {get { return ScriptLocalization.Get("Achievements/PrestigesDesc"); } }
			public static string PrestigesTitle {get { return ScriptLocalization.Get("Achievements/PrestigesTitle"); } }
			public static string RareItemsFoundedDesc {get { return ScriptLocalization.Get("Achievements/RareItemsFoundedDesc"); } }
			public static string RareItemsFoundedTitle {get { return ScriptLocalization.Get("Achievements/RareItemsFoundedTitle"); } }
			public static string TechnologiesBoughtDesc {get { return ScriptLocalization.Get("Achievements/TechnologiesBoughtDesc"); } }
			public static string TechnologiesBoughtTitle {get { return ScriptLocalization.Get("Achievements/TechnologiesBoughtTitle"); } }
			/// <summary>
			/// TokensGainedDesc and TokensGainedTitle are two separate lookups. Nothing here
			/// fetches both together, so a caller showing title and description makes two calls.
			/// </summary>
			public static string TokensGainedDesc {get { return ScriptLocalization.Get("Achievements/TokensGainedDesc"); } }
			public static string TokensGainedTitle {get { return ScriptLocalization.Get("Achievements/TokensGainedTitle"); } }
			public static string TotalDamageDesc {get { return ScriptLocalization.Get("Achievements/TotalDamageDesc"); } }
			public static string TotalDamageTitle {get { return ScriptLocalization.Get("Achievements/TotalDamageTitle"); } }
			/// <summary>
			/// WracksGainedDesc and the Title below close the list. Adding a new pair at any point
			/// in this class changes no other member.
			/// </summary>
			public static string WracksGainedDesc {get { return ScriptLocalization.Get("Achievements/WracksGainedDesc"); } }
			public static string WracksGainedTitle {get { return ScriptLocalization.Get("Achievements/WracksGainedTitle"); } }
		}
		
		/// <summary>
		/// Holds fifteen keys under "Bonuses/". Thirteen of them end in "_desc" with a lower-case
		/// d. AbilityStrengthAlways and TokenBonusAlways carry no suffix, and their keys match
		/// their names exactly.
		/// </summary>
		public static class Bonuses
		{
			/// <summary>
			/// Several stems here end in Always or Allways. The property names repeat the key text
			/// exactly as written, so a reference must use that spelling to compile.
			/// </summary>
			public static string AbilityAlways_desc {get { return ScriptLocalization.Get("Bonuses/AbilityAlways_desc"); } }
			public static string AbilityStrengthAlways {get { return ScriptLocalization.Get("Bonuses/AbilityStrengthAlways"); } }
			public static string AdditionalMoney_desc {get { return ScriptLocalization.Get("Bonuses/AdditionalMoney_desc"); } }
			public static string BattleMadnessDuration_desc {get { return ScriptLocalization.Get("Bonuses/BattleMadnessDuration_desc"); } }
			public static string CriticalHitDamageAlways_desc {get { return ScriptLocalization.Get("Bonuses/CriticalHitDamageAlways_desc"); } }
			public static string CriticalHitRateAlways_desc {get { return ScriptLocalization.Get("Bonuses/CriticalHitRateAlways_desc"); } }
			public static string DamageAlways_desc {get { return ScriptLocalization.Get("Bonuses/DamageAlways_desc"); } }
			/// <summary>
			/// ECM_Evasion_desc keeps its inner underscore, since the property name mirrors the key
			/// "Bonuses/ECM_Evasion_desc" character for character.
			/// </summary>
			public static string ECM_Evasion_desc {get { return ScriptLocalization.Get("Bonuses/ECM_Evasion_desc"); } }
			public static string EvasionAlways_desc {get { return ScriptLocalization.Get("Bonuses/EvasionAlways_desc"); } }
			public static string HealthAlways_desc {get { return ScriptLocalization.Get("Bonuses/HealthAlways_desc"); } }
			public static string MoneyOffline_desc {get { return ScriptLocalization.Get("Bonuses/MoneyOffline_desc"); } }
			public static string MultiMainGun_desc {get { return ScriptLocalization.Get("Bonuses/MultiMainGun_desc"); } }
			public static string RateOfFireAllways_desc {get { return ScriptLocalization.Get("Bonuses/RateOfFireAllways_desc"); } }
			public static string TimeRessurection_desc {get { return ScriptLocalization.Get("Bonuses/TimeRessurection_desc"); } }
			/// <summary>
			/// Without a _desc suffix, this key reads "Bonuses/TokenBonusAlways". Appending the
			/// suffix to this name would look up a different term.
			/// </summary>
			public static string TokenBonusAlways {get { return ScriptLocalization.Get("Bonuses/TokenBonusAlways"); } }
		}
		
		/// <summary>
		/// Holds five keys under "EscortShips/". The three DRAGON_ entries share one stem with
		/// _HISTORY, _INFO and _NAME endings, and the two _LABEL entries stand alone.
		/// </summary>
		public static class EscortShips
		{
			/// <summary>
			/// The DRAGON_ keys are three independent lookups. Nothing ties them together beyond
			/// the shared text, so each must exist in the data on its own.
			/// </summary>
			public static string DRAGON_HISTORY {get { return ScriptLocalization.Get("EscortShips/DRAGON_HISTORY"); } }
			public static string DRAGON_INFO {get { return ScriptLocalization.Get("EscortShips/DRAGON_INFO"); } }
			public static string DRAGON_NAME {get { return ScriptLocalization.Get("EscortShips/DRAGON_NAME"); } }
			/// <summary>
			/// ESCORT_SHIPS_LABEL repeats part of its category in the key. The full key is
			/// "EscortShips/ESCORT_SHIPS_LABEL", not just the text after the slash.
			/// </summary>
			public static string ESCORT_SHIPS_LABEL {get { return ScriptLocalization.Get("EscortShips/ESCORT_SHIPS_LABEL"); } }
			public static string FLEET_LABEL {get { return ScriptLocalization.Get("EscortShips/FLEET_LABEL"); } }
		}
		
		/// <summary>
		/// Holds 66 properties, all with keys that start with "GUI/". This is the largest group
		/// after Levels. Member names mix UPPER_SNAKE and PascalCase because each one copies its
		/// key.
		/// </summary>
		public static class GUI
		{
			/// <summary>
			/// This and the other GUI getters return the looked-up text as is. This class inserts
			/// no counts, times or names into it.
			/// </summary>
			public static string AdsRewardDescription {get { return ScriptLocalization.Get("GUI/AdsRewardDescription"); } }
			public static string Adventure {get { return ScriptLocalization.Get("GUI/Adventure"); } }
			public static string AppUpdateMessage {get { return ScriptLocalization.Get("GUI/AppUpdateMessage"); } }
			public static string AppUpdateTitle {get { return ScriptLocalization.Get("GUI/AppUpdateTitle"); } }
			/// <summary>
			/// The four BossComplexity keys, Easy, Hard, Impossible and Normal, are separate terms.
			/// Nothing here maps a difficulty value to one of them, so the caller picks the
			/// property.
			/// </summary>
			public static string BossComplexityEasy {get { return ScriptLocalization.Get("GUI/BossComplexityEasy"); } }
			public static string BossComplexityHard {get { return ScriptLocalization.Get("GUI/BossComplexityHard"); } }
			public static string BossComplexityImpossible {get { return ScriptLocalization.Get("GUI/BossComplexityImpossible"); } }
			public static string BossComplexityNormal {get { return ScriptLocalization.Get("GUI/BossComplexityNormal"); } }
			public static string CALL_THE_BOSS {get { return ScriptLocalization.Get("GUI/CALL_THE_BOSS"); } }
			public static string Congratulations {get { return ScriptLocalization.Get("GUI/Congratulations"); } }
			public static string CurrentRaidLabel {get { return ScriptLocalization.Get("GUI/CurrentRaidLabel"); } }
			public static string DontForgetUpgrade {get { return ScriptLocalization.Get("GUI/DontForgetUpgrade"); } }
			public static string ExitDesc {get { return ScriptLocalization.Get("GUI/ExitDesc"); } }
			public static string ExitLabel {get { return ScriptLocalization.Get("GUI/ExitLabel"); } }
			/// <summary>
			/// FLAGSHIP sits between ExitLabel and FoundEqupment because the members are sorted
			/// alphabetically without regard to case. With an ordinal sort, the upper-case L in
			/// FLAGSHIP would have placed it before ExitDesc.
			/// </summary>
			public static string FLAGSHIP {get { return ScriptLocalization.Get("GUI/FLAGSHIP"); } }
			public static string FoundEqupment {get { return ScriptLocalization.Get("GUI/FoundEqupment"); } }
			public static string FreeButton {get { return ScriptLocalization.Get("GUI/FreeButton"); } }
			public static string HowFar {get { return ScriptLocalization.Get("GUI/HowFar"); } }
			public static string LEVEL_PROGRESS_COUNTER_LABEL {get { return ScriptLocalization.Get("GUI/LEVEL_PROGRESS_COUNTER_LABEL"); } }
			public static string LEVEL_UP_LABEL {get { return ScriptLocalization.Get("GUI/LEVEL_UP_LABEL"); } }
			public static string MODULES_LABER {get { return ScriptLocalization.Get("GUI/MODULES_LABER"); } }
			public static string NewModule {get { return ScriptLocalization.Get("GUI/NewModule"); } }
			public static string NoButton {get { return ScriptLocalization.Get("GUI/NoButton"); } }
			public static string NoInternetConnection {get { return ScriptLocalization.Get("GUI/NoInternetConnection"); } }
			public static string OVERLOAD_LABEL {get { return ScriptLocalization.Get("GUI/OVERLOAD_LABEL"); } }
			public static string OverloadShieldTitle {get { return ScriptLocalization.Get("GUI/OverloadShieldTitle"); } }
			public static string PrizesVault {get { return ScriptLocalization.Get("GUI/PrizesVault"); } }
			/// <summary>
			/// RAID and CurrentRaidLabel, further up, read different keys. Changing one has no
			/// effect on the other.
			/// </summary>
			public static string RAID {get { return ScriptLocalization.Get("GUI/RAID"); } }
			public static string RaidElementTooltips {get { return ScriptLocalization.Get("GUI/RaidElementTooltips"); } }
			public static string RaidSafeTooltip {get { return ScriptLocalization.Get("GUI/RaidSafeTooltip"); } }
			public static string RaidTokensTooltip {get { return ScriptLocalization.Get("GUI/RaidTokensTooltip"); } }
			public static string Return {get { return ScriptLocalization.Get("GUI/Return"); } }
			public static string ReturnInfoPanelTitle {get { return ScriptLocalization.Get("GUI/ReturnInfoPanelTitle"); } }
			/// <summary>
			/// The eight ReturnStats keys run from here to ReturnStatsRewards. ReturnStatsBigBosses
			/// comes before ReturnStatsBosses because "Bi" sorts before "Bo".
			/// </summary>
			public static string ReturnStatsBigBosses {get { return ScriptLocalization.Get("GUI/ReturnStatsBigBosses"); } }
			public static string ReturnStatsBosses {get { return ScriptLocalization.Get("GUI/ReturnStatsBosses"); } }
			public static string ReturnStatsContainers {get { return ScriptLocalization.Get("GUI/ReturnStatsContainers"); } }
			public static string ReturnStatsData {get { return ScriptLocalization.Get("GUI/ReturnStatsData"); } }
			public static string ReturnStatsDescription {get { return ScriptLocalization.Get("GUI/ReturnStatsDescription"); } }
			public static string ReturnStatsItems {get { return ScriptLocalization.Get("GUI/ReturnStatsItems"); } }
			public static string ReturnStatsNullElements {get { return ScriptLocalization.Get("GUI/ReturnStatsNullElements"); } }
			public static string ReturnStatsRewards {get { return ScriptLocalization.Get("GUI/ReturnStatsRewards"); } }
			/// <summary>
			/// REWARD_LABEL and the Reward* keys that follow differ in case and shape but share the
			/// "GUI/" prefix. Each is still looked up only by its own exact text.
			/// </summary>
			public static string REWARD_LABEL {get { return ScriptLocalization.Get("GUI/REWARD_LABEL"); } }
			public static string RewardGems {get { return ScriptLocalization.Get("GUI/RewardGems"); } }
			public static string RewardMedal {get { return ScriptLocalization.Get("GUI/RewardMedal"); } }
			public static string RewardOfficer {get { return ScriptLocalization.Get("GUI/RewardOfficer"); } }
			public static string RewardsToOpen {get { return ScriptLocalization.Get("GUI/RewardsToOpen"); } }
			public static string ShieldRepairOfferDesc {get { return ScriptLocalization.Get("GUI/ShieldRepairOfferDesc"); } }
			public static string ShipDestroyed {get { return ScriptLocalization.Get("GUI/ShipDestroyed"); } }
			public static string SpecialOffer {get { return ScriptLocalization.Get("GUI/SpecialOffer"); } }
			/// <summary>
			/// GUI.STORE returns the "GUI/STORE" term. It is distinct from the nested class
			/// ScriptLocalization.STORE, whose members read "STORE/..." keys. The two names do not
			/// clash because one belongs to GUI and the other to ScriptLocalization.
			/// </summary>
			public static string STORE {get { return ScriptLocalization.Get("GUI/STORE"); } }
			public static string SUCCESS_LABEL {get { return ScriptLocalization.Get("GUI/SUCCESS_LABEL"); } }
			public static string ThanksForPurchase {get { return ScriptLocalization.Get("GUI/ThanksForPurchase"); } }
			public static string UpgradeModule {get { return ScriptLocalization.Get("GUI/UpgradeModule"); } }
			public static string VICTORY_LABEL {get { return ScriptLocalization.Get("GUI/VICTORY_LABEL"); } }
			public static string WatchVideoForBonuses {get { return ScriptLocalization.Get("GUI/WatchVideoForBonuses"); } }
			/// <summary>
			/// The eight Welcome keys, one WelcomeMessage and seven WelcomeScreen, sit together
			/// only because of alphabetical order. Each is an independent lookup with its own full
			/// key.
			/// </summary>
			public static string WelcomeMessageEnemiesDesctroyed {get { return ScriptLocalization.Get("GUI/WelcomeMessageEnemiesDesctroyed"); } }
			public static string WelcomeScreenDoubleReward {get { return ScriptLocalization.Get("GUI/WelcomeScreenDoubleReward"); } }
			public static string WelcomeScreenDoubleRewardDesc {get { return ScriptLocalization.Get("GUI/WelcomeScreenDoubleRewardDesc"); } }
			public static string WelcomeScreenMoneyEarned {get { return ScriptLocalization.Get("GUI/WelcomeScreenMoneyEarned"); } }
			public static string WelcomeScreenNoInternetTooltip {get { return ScriptLocalization.Get("GUI/WelcomeScreenNoInternetTooltip"); } }
			public static string WelcomeScreenStartMsg {get { return ScriptLocalization.Get("GUI/WelcomeScreenStartMsg"); } }
			public static string WelcomeScreenSystemsCreal {get { return ScriptLocalization.Get("GUI/WelcomeScreenSystemsCreal"); } }
			public static string WelcomeScreenTakeCommand {get { return ScriptLocalization.Get("GUI/WelcomeScreenTakeCommand"); } }
			/// <summary>
			/// YesButton and NoButton, further up, are two unrelated terms as far as this code
			/// goes. Nothing pairs them or picks between them.
			/// </summary>
			public static string YesButton {get { return ScriptLocalization.Get("GUI/YesButton"); } }
			public static string YouHaveGotNullElements {get { return ScriptLocalization.Get("GUI/YouHaveGotNullElements"); } }
			public static string YouHaveGotTokens {get { return ScriptLocalization.Get("GUI/YouHaveGotTokens"); } }
		}
		
		/// <summary>
		/// Holds seventeen keys under "Inventory/". This prefix is separate from "Inventory Item
		/// Types/" and "InventoryItemNames/". Moving a member between these classes therefore means
		/// changing its key string as well, not just its position.
		/// </summary>
		public static class Inventory
		{
			/// <summary>
			/// ACTIVATE_BUTTON and ALLREADY_ACTIVATED_BUTTON are separate terms. This code does not
			/// choose between them, so the caller decides which state to show.
			/// </summary>
			public static string ACTIVATE_BUTTON {get { return ScriptLocalization.Get("Inventory/ACTIVATE_BUTTON"); } }
			public static string ALLREADY_ACTIVATED_BUTTON {get { return ScriptLocalization.Get("Inventory/ALLREADY_ACTIVATED_BUTTON"); } }
			public static string BONUSES_LABEL {get { return ScriptLocalization.Get("Inventory/BONUSES_LABEL"); } }
			public static string CHANGE_BUTTON {get { return ScriptLocalization.Get("Inventory/CHANGE_BUTTON"); } }
			/// <summary>
			/// EmergencyBattery, HyperDrive and NullElement each have a Desc key and a Name key,
			/// listed next to each other.
			/// </summary>
			public static string EmergencyBatteryDesc {get { return ScriptLocalization.Get("Inventory/EmergencyBatteryDesc"); } }
			public static string EmergencyBatteryName {get { return ScriptLocalization.Get("Inventory/EmergencyBatteryName"); } }
			public static string HyperDriveDesc {get { return ScriptLocalization.Get("Inventory/HyperDriveDesc"); } }
			public static string HyperDriveName {get { return ScriptLocalization.Get("Inventory/HyperDriveName"); } }
			/// <summary>
			/// The key "Inventory/LEVEL" contains no number, and this getter inserts none. The text
			/// comes back exactly as the manager returns it for that key.
			/// </summary>
			public static string LEVEL {get { return ScriptLocalization.Get("Inventory/LEVEL"); } }
			public static string NO_BONUSES_LABEL {get { return ScriptLocalization.Get("Inventory/NO_BONUSES_LABEL"); } }
			/// <summary>
			/// NullElementDesc and NullElementName read keys under "Inventory/". They are separate
			/// from GUI's ReturnStatsNullElements and YouHaveGotNullElements, which use the "GUI/"
			/// prefix.
			/// </summary>
			public static string NullElementDesc {get { return ScriptLocalization.Get("Inventory/NullElementDesc"); } }
			public static string NullElementName {get { return ScriptLocalization.Get("Inventory/NullElementName"); } }
			public static string OPEN_BUTTON {get { return ScriptLocalization.Get("Inventory/OPEN_BUTTON"); } }
			public static string SELL_BUTTON {get { return ScriptLocalization.Get("Inventory/SELL_BUTTON"); } }
			public static string ULTRAMODERN_LABEL {get { return ScriptLocalization.Get("Inventory/ULTRAMODERN_LABEL"); } }
			public static string UNKNOWN_ITEM {get { return ScriptLocalization.Get("Inventory/UNKNOWN_ITEM"); } }
			public static string UseButton {get { return ScriptLocalization.Get("Inventory/UseButton"); } }
		}
		
		/// <summary>
		/// C# identifiers cannot contain spaces, so the class is named Inventory_Item_Types while
		/// its keys begin with "Inventory Item Types/", spaces included. Writing the prefix with
		/// underscores would look up a different key.
		/// </summary>
		public static class Inventory_Item_Types
		{
			/// <summary>
			/// There are four stems, CONSUMABLES, GENERATORS, SHIELD and WEAPONS, each with a
			/// LONG_DESC and a SHORT_DESC form. For example, WEAPONS_SHORT_DESC reads "Inventory
			/// Item Types/WEAPONS_SHORT_DESC".
			/// </summary>
			public static string CONSUMABLES_LONG_DESC {get { return ScriptLocalization.Get("Inventory Item Types/CONSUMABLES_LONG_DESC"); } }
			public static string CONSUMABLES_SHORT_DESC {get { return ScriptLocalization.Get("Inventory Item Types/CONSUMABLES_SHORT_DESC"); } }
			public static string GENERATORS_LONG_DESC {get { return ScriptLocalization.Get("Inventory Item Types/GENERATORS_LONG_DESC"); } }
			public static string GENERATORS_SHORT_DESC {get { return ScriptLocalization.Get("Inventory Item Types/GENERATORS_SHORT_DESC"); } }
			public static string SHIELD_LONG_DESC {get { return ScriptLocalization.Get("Inventory Item Types/SHIELD_LONG_DESC"); } }
			public static string SHIELD_SHORT_DESC {get { return ScriptLocalization.Get("Inventory Item Types/SHIELD_SHORT_DESC"); } }
			public static string WEAPONS_LONG_DESC {get { return ScriptLocalization.Get("Inventory Item Types/WEAPONS_LONG_DESC"); } }
			public static string WEAPONS_SHORT_DESC {get { return ScriptLocalization.Get("Inventory Item Types/WEAPONS_SHORT_DESC"); } }
		}
		
		/// <summary>
		/// Holds thirty-one upper-case keys under "InventoryItemNames/", one per property, listed
		/// alphabetically from ARCHANGEL to ZEUS.
		/// </summary>
		public static class InventoryItemNames
		{
			public static string ARCHANGEL {get { return ScriptLocalization.Get("InventoryItemNames/ARCHANGEL"); } }
			public static string ATLANT {get { return ScriptLocalization.Get("InventoryItemNames/ATLANT"); } }
			public static string BARIER {get { return ScriptLocalization.Get("InventoryItemNames/BARIER"); } }
			/// <summary>
			/// BARIER and BARIER2 are two distinct keys. The trailing 2 is part of the name and is
			/// not an index read by any code here.
			/// </summary>
			public static string BARIER2 {get { return ScriptLocalization.Get("InventoryItemNames/BARIER2"); } }
			public static string BLADE {get { return ScriptLocalization.Get("InventoryItemNames/BLADE"); } }
			public static string DAWN {get { return ScriptLocalization.Get("InventoryItemNames/DAWN"); } }
			/// <summary>
			/// The key contains a space, "DYNAMO MK1", which the property name replaces with an
			/// underscore. In this class, only this property's name differs from its key text.
			/// </summary>
			public static string DYNAMO_MK1 {get { return ScriptLocalization.Get("InventoryItemNames/DYNAMO MK1"); } }
			public static string EAGLE {get { return ScriptLocalization.Get("InventoryItemNames/EAGLE"); } }
			public static string ELEFANT {get { return ScriptLocalization.Get("InventoryItemNames/ELEFANT"); } }
			public static string GABRIEL {get { return ScriptLocalization.Get("InventoryItemNames/GABRIEL"); } }
			public static string GERMES {get { return ScriptLocalization.Get("InventoryItemNames/GERMES"); } }
			public static string GUERILLA {get { return ScriptLocalization.Get("InventoryItemNames/GUERILLA"); } }
			public static string HAMMER {get { return ScriptLocalization.Get("InventoryItemNames/HAMMER"); } }
			public static string HERACLE {get { return ScriptLocalization.Get("InventoryItemNames/HERACLE"); } }
			public static string HURRICANE {get { return ScriptLocalization.Get("InventoryItemNames/HURRICANE"); } }
			public static string KEEPER {get { return ScriptLocalization.Get("InventoryItemNames/KEEPER"); } }
			public static string KNIGHT {get { return ScriptLocalization.Get("InventoryItemNames/KNIGHT"); } }
			public static string KRAKEN {get { return ScriptLocalization.Get("InventoryItemNames/KRAKEN"); } }
			public static string MIRAGE {get { return ScriptLocalization.Get("InventoryItemNames/MIRAGE"); } }
			public static string PIONEER {get { return ScriptLocalization.Get("InventoryItemNames/PIONEER"); } }
			public static string RAY {get { return ScriptLocalization.Get("InventoryItemNames/RAY"); } }
			public static string REDUT {get { return ScriptLocalization.Get("InventoryItemNames/REDUT"); } }
			public static string RESURRECTION {get { return ScriptLocalization.Get("InventoryItemNames/RESURRECTION"); } }
			public static string SHADOW {get { return ScriptLocalization.Get("InventoryItemNames/SHADOW"); } }
			public static string SPIDER {get { return ScriptLocalization.Get("InventoryItemNames/SPIDER"); } }
			public static string STORM {get { return ScriptLocalization.Get("InventoryItemNames/STORM"); } }
			public static string TITAN {get { return ScriptLocalization.Get("InventoryItemNames/TITAN"); } }
			public static string TORCH {get { return ScriptLocalization.Get("InventoryItemNames/TORCH"); } }
			public static string VOID {get { return ScriptLocalization.Get("InventoryItemNames/VOID"); } }
			public static string WARRIOR {get { return ScriptLocalization.Get("InventoryItemNames/WARRIOR"); } }
			/// <summary>
			/// ZEUS closes the alphabetical list. Inserting a new name anywhere in the list changes
			/// no other member, since each property stands alone.
			/// </summary>
			public static string ZEUS {get { return ScriptLocalization.Get("InventoryItemNames/ZEUS"); } }
		}
		
		/// <summary>
		/// Holds 181 properties: 90 boss-name keys numbered 1 to 90 and 91 level-name keys numbered
		/// 0 to 90. These properties offer no lookup by number. Code holding a number can build the
		/// key text instead and pass it to Get; for example, "Levels/LEVEL_NAME_" + 12 makes the
		/// same call as LEVEL_NAME_12.
		/// </summary>
		public static class Levels
		{
			/// <summary>
			/// Members follow text order, not numeric order. LEVEL_BOSS_NAME_1 is followed by _10
			/// to _19, then _2, then _20 to _29, and so on until _9 and _90.
			/// </summary>
			public static string LEVEL_BOSS_NAME_1 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_1"); } }
			/// <summary>
			/// Under text order, "10" sorts after "1" and before "2". That is why _10 appears here
			/// instead of after _9.
			/// </summary>
			public static string LEVEL_BOSS_NAME_10 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_10"); } }
			public static string LEVEL_BOSS_NAME_11 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_11"); } }
			public static string LEVEL_BOSS_NAME_12 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_12"); } }
			public static string LEVEL_BOSS_NAME_13 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_13"); } }
			public static string LEVEL_BOSS_NAME_14 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_14"); } }
			public static string LEVEL_BOSS_NAME_15 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_15"); } }
			public static string LEVEL_BOSS_NAME_16 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_16"); } }
			public static string LEVEL_BOSS_NAME_17 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_17"); } }
			public static string LEVEL_BOSS_NAME_18 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_18"); } }
			public static string LEVEL_BOSS_NAME_19 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_19"); } }
			/// <summary>
			/// _2 comes only after the whole run from _10 to _19, because its first character, "2",
			/// sorts after "1".
			/// </summary>
			public static string LEVEL_BOSS_NAME_2 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_2"); } }
			public static string LEVEL_BOSS_NAME_20 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_20"); } }
			public static string LEVEL_BOSS_NAME_21 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_21"); } }
			public static string LEVEL_BOSS_NAME_22 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_22"); } }
			public static string LEVEL_BOSS_NAME_23 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_23"); } }
			public static string LEVEL_BOSS_NAME_24 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_24"); } }
			public static string LEVEL_BOSS_NAME_25 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_25"); } }
			public static string LEVEL_BOSS_NAME_26 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_26"); } }
			public static string LEVEL_BOSS_NAME_27 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_27"); } }
			public static string LEVEL_BOSS_NAME_28 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_28"); } }
			public static string LEVEL_BOSS_NAME_29 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_29"); } }
			public static string LEVEL_BOSS_NAME_3 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_3"); } }
			public static string LEVEL_BOSS_NAME_30 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_30"); } }
			public static string LEVEL_BOSS_NAME_31 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_31"); } }
			public static string LEVEL_BOSS_NAME_32 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_32"); } }
			public static string LEVEL_BOSS_NAME_33 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_33"); } }
			public static string LEVEL_BOSS_NAME_34 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_34"); } }
			public static string LEVEL_BOSS_NAME_35 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_35"); } }
			public static string LEVEL_BOSS_NAME_36 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_36"); } }
			public static string LEVEL_BOSS_NAME_37 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_37"); } }
			public static string LEVEL_BOSS_NAME_38 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_38"); } }
			public static string LEVEL_BOSS_NAME_39 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_39"); } }
			public static string LEVEL_BOSS_NAME_4 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_4"); } }
			public static string LEVEL_BOSS_NAME_40 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_40"); } }
			public static string LEVEL_BOSS_NAME_41 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_41"); } }
			public static string LEVEL_BOSS_NAME_42 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_42"); } }
			public static string LEVEL_BOSS_NAME_43 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_43"); } }
			public static string LEVEL_BOSS_NAME_44 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_44"); } }
			public static string LEVEL_BOSS_NAME_45 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_45"); } }
			public static string LEVEL_BOSS_NAME_46 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_46"); } }
			public static string LEVEL_BOSS_NAME_47 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_47"); } }
			public static string LEVEL_BOSS_NAME_48 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_48"); } }
			public static string LEVEL_BOSS_NAME_49 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_49"); } }
			/// <summary>
			/// _5 appears after _49 for the same reason, and _50 to _59 follow it.
			/// </summary>
			public static string LEVEL_BOSS_NAME_5 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_5"); } }
			public static string LEVEL_BOSS_NAME_50 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_50"); } }
			public static string LEVEL_BOSS_NAME_51 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_51"); } }
			public static string LEVEL_BOSS_NAME_52 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_52"); } }
			public static string LEVEL_BOSS_NAME_53 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_53"); } }
			public static string LEVEL_BOSS_NAME_54 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_54"); } }
			public static string LEVEL_BOSS_NAME_55 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_55"); } }
			public static string LEVEL_BOSS_NAME_56 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_56"); } }
			public static string LEVEL_BOSS_NAME_57 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_57"); } }
			public static string LEVEL_BOSS_NAME_58 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_58"); } }
			public static string LEVEL_BOSS_NAME_59 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_59"); } }
			public static string LEVEL_BOSS_NAME_6 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_6"); } }
			public static string LEVEL_BOSS_NAME_60 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_60"); } }
			public static string LEVEL_BOSS_NAME_61 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_61"); } }
			public static string LEVEL_BOSS_NAME_62 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_62"); } }
			public static string LEVEL_BOSS_NAME_63 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_63"); } }
			public static string LEVEL_BOSS_NAME_64 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_64"); } }
			public static string LEVEL_BOSS_NAME_65 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_65"); } }
			public static string LEVEL_BOSS_NAME_66 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_66"); } }
			public static string LEVEL_BOSS_NAME_67 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_67"); } }
			public static string LEVEL_BOSS_NAME_68 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_68"); } }
			public static string LEVEL_BOSS_NAME_69 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_69"); } }
			public static string LEVEL_BOSS_NAME_7 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_7"); } }
			public static string LEVEL_BOSS_NAME_70 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_70"); } }
			public static string LEVEL_BOSS_NAME_71 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_71"); } }
			public static string LEVEL_BOSS_NAME_72 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_72"); } }
			public static string LEVEL_BOSS_NAME_73 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_73"); } }
			public static string LEVEL_BOSS_NAME_74 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_74"); } }
			public static string LEVEL_BOSS_NAME_75 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_75"); } }
			public static string LEVEL_BOSS_NAME_76 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_76"); } }
			public static string LEVEL_BOSS_NAME_77 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_77"); } }
			public static string LEVEL_BOSS_NAME_78 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_78"); } }
			public static string LEVEL_BOSS_NAME_79 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_79"); } }
			public static string LEVEL_BOSS_NAME_8 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_8"); } }
			public static string LEVEL_BOSS_NAME_80 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_80"); } }
			public static string LEVEL_BOSS_NAME_81 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_81"); } }
			public static string LEVEL_BOSS_NAME_82 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_82"); } }
			public static string LEVEL_BOSS_NAME_83 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_83"); } }
			public static string LEVEL_BOSS_NAME_84 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_84"); } }
			public static string LEVEL_BOSS_NAME_85 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_85"); } }
			public static string LEVEL_BOSS_NAME_86 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_86"); } }
			public static string LEVEL_BOSS_NAME_87 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_87"); } }
			public static string LEVEL_BOSS_NAME_88 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_88"); } }
			public static string LEVEL_BOSS_NAME_89 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_89"); } }
			public static string LEVEL_BOSS_NAME_9 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_9"); } }
			/// <summary>
			/// The boss names stop at 90. The level names that follow start at 0, so LEVEL_NAME_0
			/// has no LEVEL_BOSS_NAME_0 counterpart.
			/// </summary>
			public static string LEVEL_BOSS_NAME_90 {get { return ScriptLocalization.Get("Levels/LEVEL_BOSS_NAME_90"); } }
			/// <summary>
			/// LEVEL_NAME_0 is the only numbered key in this class below 1. Because the names run
			/// from 0 to 90, there is one more level name than boss name.
			/// </summary>
			public static string LEVEL_NAME_0 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_0"); } }
			/// <summary>
			/// From here on, the level names repeat the text ordering of the boss names: _1, then
			/// _10 to _19, then _2, and so on.
			/// </summary>
			public static string LEVEL_NAME_1 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_1"); } }
			public static string LEVEL_NAME_10 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_10"); } }
			public static string LEVEL_NAME_11 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_11"); } }
			public static string LEVEL_NAME_12 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_12"); } }
			public static string LEVEL_NAME_13 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_13"); } }
			public static string LEVEL_NAME_14 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_14"); } }
			public static string LEVEL_NAME_15 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_15"); } }
			public static string LEVEL_NAME_16 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_16"); } }
			public static string LEVEL_NAME_17 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_17"); } }
			public static string LEVEL_NAME_18 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_18"); } }
			public static string LEVEL_NAME_19 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_19"); } }
			public static string LEVEL_NAME_2 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_2"); } }
			public static string LEVEL_NAME_20 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_20"); } }
			public static string LEVEL_NAME_21 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_21"); } }
			public static string LEVEL_NAME_22 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_22"); } }
			public static string LEVEL_NAME_23 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_23"); } }
			public static string LEVEL_NAME_24 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_24"); } }
			public static string LEVEL_NAME_25 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_25"); } }
			public static string LEVEL_NAME_26 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_26"); } }
			public static string LEVEL_NAME_27 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_27"); } }
			public static string LEVEL_NAME_28 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_28"); } }
			public static string LEVEL_NAME_29 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_29"); } }
			public static string LEVEL_NAME_3 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_3"); } }
			public static string LEVEL_NAME_30 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_30"); } }
			public static string LEVEL_NAME_31 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_31"); } }
			public static string LEVEL_NAME_32 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_32"); } }
			public static string LEVEL_NAME_33 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_33"); } }
			public static string LEVEL_NAME_34 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_34"); } }
			public static string LEVEL_NAME_35 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_35"); } }
			public static string LEVEL_NAME_36 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_36"); } }
			public static string LEVEL_NAME_37 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_37"); } }
			public static string LEVEL_NAME_38 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_38"); } }
			public static string LEVEL_NAME_39 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_39"); } }
			public static string LEVEL_NAME_4 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_4"); } }
			public static string LEVEL_NAME_40 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_40"); } }
			public static string LEVEL_NAME_41 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_41"); } }
			public static string LEVEL_NAME_42 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_42"); } }
			public static string LEVEL_NAME_43 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_43"); } }
			public static string LEVEL_NAME_44 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_44"); } }
			public static string LEVEL_NAME_45 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_45"); } }
			public static string LEVEL_NAME_46 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_46"); } }
			public static string LEVEL_NAME_47 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_47"); } }
			public static string LEVEL_NAME_48 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_48"); } }
			public static string LEVEL_NAME_49 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_49"); } }
			public static string LEVEL_NAME_5 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_5"); } }
			public static string LEVEL_NAME_50 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_50"); } }
			public static string LEVEL_NAME_51 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_51"); } }
			public static string LEVEL_NAME_52 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_52"); } }
			public static string LEVEL_NAME_53 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_53"); } }
			public static string LEVEL_NAME_54 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_54"); } }
			public static string LEVEL_NAME_55 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_55"); } }
			public static string LEVEL_NAME_56 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_56"); } }
			public static string LEVEL_NAME_57 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_57"); } }
			public static string LEVEL_NAME_58 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_58"); } }
			public static string LEVEL_NAME_59 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_59"); } }
			public static string LEVEL_NAME_6 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_6"); } }
			public static string LEVEL_NAME_60 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_60"); } }
			public static string LEVEL_NAME_61 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_61"); } }
			public static string LEVEL_NAME_62 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_62"); } }
			public static string LEVEL_NAME_63 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_63"); } }
			public static string LEVEL_NAME_64 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_64"); } }
			public static string LEVEL_NAME_65 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_65"); } }
			public static string LEVEL_NAME_66 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_66"); } }
			public static string LEVEL_NAME_67 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_67"); } }
			public static string LEVEL_NAME_68 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_68"); } }
			public static string LEVEL_NAME_69 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_69"); } }
			public static string LEVEL_NAME_7 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_7"); } }
			public static string LEVEL_NAME_70 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_70"); } }
			public static string LEVEL_NAME_71 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_71"); } }
			public static string LEVEL_NAME_72 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_72"); } }
			public static string LEVEL_NAME_73 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_73"); } }
			public static string LEVEL_NAME_74 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_74"); } }
			public static string LEVEL_NAME_75 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_75"); } }
			public static string LEVEL_NAME_76 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_76"); } }
			public static string LEVEL_NAME_77 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_77"); } }
			public static string LEVEL_NAME_78 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_78"); } }
			public static string LEVEL_NAME_79 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_79"); } }
			public static string LEVEL_NAME_8 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_8"); } }
			public static string LEVEL_NAME_80 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_80"); } }
			public static string LEVEL_NAME_81 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_81"); } }
			public static string LEVEL_NAME_82 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_82"); } }
			public static string LEVEL_NAME_83 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_83"); } }
			public static string LEVEL_NAME_84 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_84"); } }
			public static string LEVEL_NAME_85 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_85"); } }
			public static string LEVEL_NAME_86 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_86"); } }
			public static string LEVEL_NAME_87 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_87"); } }
			public static string LEVEL_NAME_88 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_88"); } }
			public static string LEVEL_NAME_89 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_89"); } }
			public static string LEVEL_NAME_9 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_9"); } }
			/// <summary>
			/// LEVEL_NAME_90 ends the list at the same top number as LEVEL_BOSS_NAME_90. So for
			/// every number from 1 to 90, both a level-name key and a boss-name key exist.
			/// </summary>
			public static string LEVEL_NAME_90 {get { return ScriptLocalization.Get("Levels/LEVEL_NAME_90"); } }
		}
		
		/// <summary>
		/// Holds two keys, a body and a title. The getters only return strings, so the text comes
		/// from the manager's state when a caller reads it, not when the text is later used.
		/// </summary>
		public static class LocalNotifications
		{
			/// <summary>
			/// Body and title are fetched separately. A caller needing both makes two lookups,
			/// which can see different manager states if that state changes in between.
			/// </summary>
			public static string LocalNotificationBody {get { return ScriptLocalization.Get("LocalNotifications/LocalNotificationBody"); } }
			public static string LocalNotificationTitle {get { return ScriptLocalization.Get("LocalNotifications/LocalNotificationTitle"); } }
		}
		
		/// <summary>
		/// Holds twenty-four keys under "Modules/". Seven stems, Bomb, Drones, Ecm, Forsage,
		/// MegaRay, Swarm and Torpedo, have both a Desc and an UpgradeDesc key. Names come from
		/// MODULE_NAME_1 to _6, MODULE_NAME_FORSAGE and MegaRayName.
		/// </summary>
		public static class Modules
		{
			/// <summary>
			/// Desc and UpgradeDesc for a stem are separate lookups. This class does not choose one
			/// from a module's upgrade state.
			/// </summary>
			public static string BombDesc {get { return ScriptLocalization.Get("Modules/BombDesc"); } }
			public static string BombUpgradeDesc {get { return ScriptLocalization.Get("Modules/BombUpgradeDesc"); } }
			public static string DronesDesc {get { return ScriptLocalization.Get("Modules/DronesDesc"); } }
			public static string DronesUpgradeDesc {get { return ScriptLocalization.Get("Modules/DronesUpgradeDesc"); } }
			public static string EcmDesc {get { return ScriptLocalization.Get("Modules/EcmDesc"); } }
			public static string EcmUpgradeDesc {get { return ScriptLocalization.Get("Modules/EcmUpgradeDesc"); } }
			public static string ForsageDesc {get { return ScriptLocalization.Get("Modules/ForsageDesc"); } }
			public static string ForsageUpgradeDesc {get { return ScriptLocalization.Get("Modules/ForsageUpgradeDesc"); } }
			public static string MegaRayDesc {get { return ScriptLocalization.Get("Modules/MegaRayDesc"); } }
			/// <summary>
			/// MegaRayName is the only name key in this class tied to a stem. The other names are
			/// numbered MODULE_NAME_ keys.
			/// </summary>
			public static string MegaRayName {get { return ScriptLocalization.Get("Modules/MegaRayName"); } }
			public static string MegaRayUpgradeDesc {get { return ScriptLocalization.Get("Modules/MegaRayUpgradeDesc"); } }
			/// <summary>
			/// As with the level keys, the numbered module names have no indexed accessor. A caller
			/// with a number would build "Modules/MODULE_NAME_" plus the number and pass it to Get.
			/// </summary>
			public static string MODULE_NAME_1 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_1"); } }
			public static string MODULE_NAME_2 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_2"); } }
			public static string MODULE_NAME_3 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_3"); } }
			public static string MODULE_NAME_4 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_4"); } }
			public static string MODULE_NAME_5 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_5"); } }
			public static string MODULE_NAME_6 {get { return ScriptLocalization.Get("Modules/MODULE_NAME_6"); } }
			/// <summary>
			/// MODULE_NAME_FORSAGE uses a word instead of a number. It sorts after _6 because
			/// letters come after digits.
			/// </summary>
			public static string MODULE_NAME_FORSAGE {get { return ScriptLocalization.Get("Modules/MODULE_NAME_FORSAGE"); } }
			public static string SwarmDesc {get { return ScriptLocalization.Get("Modules/SwarmDesc"); } }
			public static string SwarmUpgradeDesc {get { return ScriptLocalization.Get("Modules/SwarmUpgradeDesc"); } }
			public static string TorpedoDesc {get { return ScriptLocalization.Get("Modules/TorpedoDesc"); } }
			public static string TorpedoUpgradeDesc {get { return ScriptLocalization.Get("Modules/TorpedoUpgradeDesc"); } }
			public static string WadeDesc {get { return ScriptLocalization.Get("Modules/WadeDesc"); } }
			public static string WaveUpgradeDesc {get { return ScriptLocalization.Get("Modules/WaveUpgradeDesc"); } }
		}
		
		/// <summary>
		/// Holds nine keys under "Officers/". Six are POSITION_ keys, and the other three are
		/// OFFICERS_LABEL, OFFICERS_SKILLS and PROMOUTE_BUTTON.
		/// </summary>
		public static class Officers
		{
			public static string OFFICERS_LABEL {get { return ScriptLocalization.Get("Officers/OFFICERS_LABEL"); } }
			public static string OFFICERS_SKILLS {get { return ScriptLocalization.Get("Officers/OFFICERS_SKILLS"); } }
			/// <summary>
			/// The six POSITION_ keys are independent terms. Nothing here maps an officer slot to
			/// one of them.
			/// </summary>
			public static string POSITION_CANNONEER {get { return ScriptLocalization.Get("Officers/POSITION_CANNONEER"); } }
			public static string POSITION_CHIEF_ENGINEER {get { return ScriptLocalization.Get("Officers/POSITION_CHIEF_ENGINEER"); } }
			public static string POSITION_DEFENCE_SYSTEM {get { return ScriptLocalization.Get("Officers/POSITION_DEFENCE_SYSTEM"); } }
			public static string POSITION_FIRST_OFFICER {get { return ScriptLocalization.Get("Officers/POSITION_FIRST_OFFICER"); } }
			public static string POSITION_LIAISON_OFFICER {get { return ScriptLocalization.Get("Officers/POSITION_LIAISON_OFFICER"); } }
			public static string POSITION_NAVIGATION_OFFICER {get { return ScriptLocalization.Get("Officers/POSITION_NAVIGATION_OFFICER"); } }
			/// <summary>
			/// PROMOUTE_BUTTON is read exactly as spelled in its key, "Officers/PROMOUTE_BUTTON".
			/// </summary>
			public static string PROMOUTE_BUTTON {get { return ScriptLocalization.Get("Officers/PROMOUTE_BUTTON"); } }
		}
		
		/// <summary>
		/// Holds seven keys, each made of RaidBonusTo plus a stem. Several stems, such as Ability,
		/// BattleMadness and MoneyOffline, echo keys in Bonuses, but they are separate terms under
		/// a separate prefix.
		/// </summary>
		public static class RaidBonuses
		{
			/// <summary>
			/// RaidBonusToAbility reads "RaidBonuses/RaidBonusToAbility". It shares no lookup with
			/// Bonuses.AbilityAlways_desc.
			/// </summary>
			public static string RaidBonusToAbility {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToAbility"); } }
			public static string RaidBonusToBattleMadness {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToBattleMadness"); } }
			public static string RaidBonusToDamage {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToDamage"); } }
			public static string RaidBonusToDefence {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToDefence"); } }
			public static string RaidBonusToMoney {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToMoney"); } }
			/// <summary>
			/// RaidBonusToMoneyOffline sorts after RaidBonusToMoney because it is that key with
			/// extra text appended.
			/// </summary>
			public static string RaidBonusToMoneyOffline {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToMoneyOffline"); } }
			public static string RaidBonusToTokens {get { return ScriptLocalization.Get("RaidBonuses/RaidBonusToTokens"); } }
		}
		
		/// <summary>
		/// The prefix "STORE/" is upper case, like the class name. This nested class is separate
		/// from the GUI.STORE property, which reads "GUI/STORE".
		/// </summary>
		public static class STORE
		{
			/// <summary>
			/// Holds twelve properties, listed alphabetically without regard to case.
			/// </summary>
			public static string BuyButton {get { return ScriptLocalization.Get("STORE/BuyButton"); } }
			public static string CoinsItem {get { return ScriptLocalization.Get("STORE/CoinsItem"); } }
			/// <summary>
			/// CoinsItem precedes CORPORATIONS_HEADER because "i" comes before "r" when case is
			/// ignored. An ordinal comparison would have put the upper-case "O" first.
			/// </summary>
			public static string CORPORATIONS_HEADER {get { return ScriptLocalization.Get("STORE/CORPORATIONS_HEADER"); } }
			public static string GemsLabel {get { return ScriptLocalization.Get("STORE/GemsLabel"); } }
			public static string HARD_CURRENCY_SELL_DESC {get { return ScriptLocalization.Get("STORE/HARD_CURRENCY_SELL_DESC"); } }
			public static string MegaBoxesLabel {get { return ScriptLocalization.Get("STORE/MegaBoxesLabel"); } }
			public static string NO_GOODS_LABES {get { return ScriptLocalization.Get("STORE/NO_GOODS_LABES"); } }
			public static string REFRESH_BUTTON {get { return ScriptLocalization.Get("STORE/REFRESH_BUTTON"); } }
			public static string StoreResearchPoints {get { return ScriptLocalization.Get("STORE/StoreResearchPoints"); } }
			/// <summary>
			/// Returns only the term text. No time value is computed or inserted here.
			/// </summary>
			public static string TimeToRefresh {get { return ScriptLocalization.Get("STORE/TimeToRefresh"); } }
			public static string WATCH_ADS_LABEL {get { return ScriptLocalization.Get("STORE/WATCH_ADS_LABEL"); } }
			public static string XpShortDesc {get { return ScriptLocalization.Get("STORE/XpShortDesc"); } }
		}
		
		/// <summary>
		/// Holds twenty-four keys under "Tutorial/": TapToContinue, thirteen numbered
		/// TutorialMessage keys from 1 to 13, and named Tutorial keys.
		/// </summary>
		public static class Tutorial
		{
			public static string TapToContinue {get { return ScriptLocalization.Get("Tutorial/TapToContinue"); } }
			public static string TutorialBossFightReminder {get { return ScriptLocalization.Get("Tutorial/TutorialBossFightReminder"); } }
			public static string TutorialCallTheBossReminder {get { return ScriptLocalization.Get("Tutorial/TutorialCallTheBossReminder"); } }
			/// <summary>
			/// TutorialMessage1 is followed by 10 to 13 and only then by 2, the same text ordering
			/// used in Levels. Stepping through messages by number means building
			/// "Tutorial/TutorialMessage" + n, not relying on member order.
			/// </summary>
			public static string TutorialMessage1 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage1"); } }
			public static string TutorialMessage10 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage10"); } }
			public static string TutorialMessage11 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage11"); } }
			public static string TutorialMessage12 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage12"); } }
			public static string TutorialMessage13 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage13"); } }
			/// <summary>
			/// TutorialMessage2 to TutorialMessage9 follow in order from here, ending the numbered
			/// run.
			/// </summary>
			public static string TutorialMessage2 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage2"); } }
			public static string TutorialMessage3 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage3"); } }
			public static string TutorialMessage4 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage4"); } }
			public static string TutorialMessage5 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage5"); } }
			public static string TutorialMessage6 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage6"); } }
			public static string TutorialMessage7 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage7"); } }
			public static string TutorialMessage8 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage8"); } }
			public static string TutorialMessage9 {get { return ScriptLocalization.Get("Tutorial/TutorialMessage9"); } }
			/// <summary>
			/// The named tutorial keys run from here to the end of the class in alphabetical order.
			/// </summary>
			public static string TutorialMessageDirection {get { return ScriptLocalization.Get("Tutorial/TutorialMessageDirection"); } }
			public static string TutorialMessageShootdown {get { return ScriptLocalization.Get("Tutorial/TutorialMessageShootdown"); } }
			public static string TutorialMinesHacked {get { return ScriptLocalization.Get("Tutorial/TutorialMinesHacked"); } }
			public static string TutorialMinesIntro {get { return ScriptLocalization.Get("Tutorial/TutorialMinesIntro"); } }
			public static string TutorialSalvaging {get { return ScriptLocalization.Get("Tutorial/TutorialSalvaging"); } }
			public static string TutorialTargeting {get { return ScriptLocalization.Get("Tutorial/TutorialTargeting"); } }
			public static string TutorialUpgradeEquipment {get { return ScriptLocalization.Get("Tutorial/TutorialUpgradeEquipment"); } }
			/// <summary>
			/// This is the last member. Like every getter in this class, it performs the lookup on
			/// each read and stores nothing.
			/// </summary>
			public static string TutorialUpgradeWeaponReminder {get { return ScriptLocalization.Get("Tutorial/TutorialUpgradeWeaponReminder"); } }
		}
	}
}
