/*
 * Shows an offer to watch a rewarded ad for a bonus chosen by the engine's last chest type, plays
 * the ad on request and reports how the offer ended when the panel is hidden. Init activates the
 * panel, sets the icon and computes BonusValue. OnWatch requests the ad with AdsShowResultHandler
 * as callback, which hands BonusValue to CongratulationPanel. OnDisable logs the offer, records
 * acceptance and frees the chest timer. Init must run before OnWatch so BonusValue matches the
 * current chest type.
 */
using GameLogicEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsChestPanel : MonoBehaviour
{
    private static AdsChestPanel _instance;

    public AdsChestpanelDesc XPDesc;
    public AdsChestpanelDesc MoneyDesc;
    public AdsChestpanelDesc GemsDesc;
    public AdsChestpanelDesc MedalDesc;
    [Header("Bonuses size")]
    public int MoneyLevelsToBuy = 2;
    /// <summary>
    /// Percent of the next level's XP, e.g. 20 with 1,000 XP to next level gives a bonus of 200.
    /// </summary>
    public float XPBonusSizePersent = 20.0f;
    public int GemsValue = 5;

    public Image Icon;
    public TextMeshProUGUI BonusSize;
    public TextMeshProUGUI BonusDesc;

    /// <summary>
    /// Guards OnDisable so the offer report runs only for panels opened through Init, not for the
    /// deactivation in Start.
    /// </summary>
    private bool Inited;
    /// <summary>
    /// Set by the ad callback and read in OnDisable to tell acceptance from refusal.
    /// </summary>
    private bool Watched;
    private double BonusValue;
    public Transform CloseButton;
    /// <summary>
    /// Unscaled time keeps the time-on-screen figure correct even when timeScale is zero.
    /// </summary>
    private float EnterTime;

    public static AdsChestPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsChestPanel>();
            }
            return _instance;
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // This deactivation fires OnDisable with Inited false, so only the chest unlock and
        // LastTime stamp run.
        gameObject.SetActive(false);
    }

    public void Init()
    {
        gameObject.SetActive(true);
        Inited = true;
        EnterTime = Time.unscaledTime;
        StatEngine.Instance.UserParamIncrement("ADS OFFERS", 1);
        BonusDesc.text = string.Empty;
        switch (Engine.Instance.ADS_INFO.LastChest)
        {
            case ADSInfo.ChestType.MoneyAds:
                Icon.sprite = MoneyDesc.Icon;
                // The money bonus equals the cost of buying MoneyLevelsToBuy upgrade levels.
                BonusValue = Engine.Instance.Player.PlayerInventory.CalcUpgradeCost((ulong)MoneyLevelsToBuy);
                BonusSize.text = EngineUtilities.ConvertToString(BonusValue);
                break;
            case ADSInfo.ChestType.GemsAds:
                Icon.sprite = GemsDesc.Icon;
                BonusValue = GemsValue;
                BonusSize.text = EngineUtilities.ConvertToString(BonusValue);
                break;
            case ADSInfo.ChestType.XpAds:
                Icon.sprite = XPDesc.Icon;
                BonusSize.text = string.Empty;
                // Floored so the XP reward is whole: 1,234 next-level XP at 20 percent gives 246.
                BonusValue = System.Math.Floor(Engine.Instance.Player.GetNextLevelXP() * XPBonusSizePersent / 100.0);
                BonusDesc.text = XPDesc.OfferShortDesc;
                break;
            case ADSInfo.ChestType.MedalAds:
                Icon.sprite = MedalDesc.Icon;
                BonusSize.text = string.Empty;
                BonusValue = 1;
                BonusDesc.text = MedalDesc.OfferShortDesc;
                break;
        }
    }

    private void OnDisable()
    {
        if (Inited)
        {
            // Same sizes as in OnWatch; XP reports its percent truncated to an int.
            int offerSize = 0;
            switch (Engine.Instance.ADS_INFO.LastChest)
            {
                case ADSInfo.ChestType.GemsAds:
                    offerSize = GemsValue;
                    break;
                case ADSInfo.ChestType.MoneyAds:
                    offerSize = MoneyLevelsToBuy;
                    break;
                case ADSInfo.ChestType.XpAds:
                    offerSize = (int)XPBonusSizePersent;
                    break;
                case ADSInfo.ChestType.MedalAds:
                    offerSize = 1;
                    break;
            }
            // Cleared before reporting so a second disable without a new Init logs nothing.
            Inited = false;
            StatEngine.Instance.AdsPanelOffer(Engine.Instance.ADS_INFO.LastChest.ToString(), (Watched ? 1 : 0), Time.unscaledTime - EnterTime, offerSize);
            Engine.Instance.ADS_INFO.LastTimeAccept = Watched;
            if (Watched == false)
            {
                // On refusal, money particles worth a third of one upgrade level, floored, come
                // from the close button: an upgrade cost of 100 gives 33.
                UIParticleManager.Instance.CreateCurrencyUIparticles(System.Math.Floor(Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(1UL) / 3.0), 5.0f, 1, 0.0f, CloseButton, UIParticleManager.CurrencyType.Money, 1.0f, 0.0f, false);
            }
            // Reset so the next offer starts as not watched.
            Watched = false;
        }
        // Runs on every disable, with or without Init, so the chest can be offered again and its
        // timer restarts.
        Engine.Instance.ADS_INFO.ChestLocked = false;
        Engine.Instance.ADS_INFO.LastTime = Engine.Instance.GetTotalTimeInGame();
    }

    public void OnWatch()
    {
        int offerSize = 0;
        switch (Engine.Instance.ADS_INFO.LastChest)
        {
            case ADSInfo.ChestType.GemsAds:
                offerSize = GemsValue;
                break;
            case ADSInfo.ChestType.MoneyAds:
                offerSize = MoneyLevelsToBuy;
                break;
            case ADSInfo.ChestType.XpAds:
                offerSize = (int)XPBonusSizePersent;
                break;
            case ADSInfo.ChestType.MedalAds:
                offerSize = 1;
                break;
        }
        StatEngine.Instance.UserParamIncrement("ADS_OFFER_ACCEPTED", 1);
        ads_manager.Instance.Show(AdsShowResultHandler, "ADS CHEST", "ADS_CHEST_" + Engine.Instance.ADS_INFO.LastChest, offerSize);
    }

    private void AdsShowResultHandler(ShowResult res)
    {
        switch (res)
        {
            // Skipped keeps the panel open with Watched false, so closing it later counts as a
            // refusal.
            case ShowResult.Skipped:
            break;
            case ShowResult.Failed:
            // A failed ad is rewarded the same as a finished one.
            case ShowResult.Finished:
            Watched = true;
            // Hiding here runs OnDisable while Watched is true, so the report counts acceptance
            // and no particles are made.
            gameObject.SetActive(false);
            switch (Engine.Instance.ADS_INFO.LastChest)
            {
                case ADSInfo.ChestType.GemsAds:
                    CongratulationPanel.Instance.AdsChestReward(BonusValue, GemsDesc);
                    break;
                case ADSInfo.ChestType.MoneyAds:
                    CongratulationPanel.Instance.AdsChestReward(BonusValue, MoneyDesc);
                    break;
                case ADSInfo.ChestType.XpAds:
                    CongratulationPanel.Instance.AdsChestReward(BonusValue, XPDesc);
                    break;
                case ADSInfo.ChestType.MedalAds:
                    CongratulationPanel.Instance.AdsChestReward(BonusValue, MedalDesc);
                    break;
            }
            break;
        }
    }
}
