/*
 * Shows a return summary after the engine finishes loading, but only when coins were earned. The
 * screen starts in AdsNotLoaded with the double button visible but disabled, moves to NormalWait
 * once the ad manager is ready, and to Doubled after an ad that finished or failed. The first
 * double request shows a confirmation window, and acceptance is remembered in PlayerPrefs so later
 * requests go straight to the ad. Taking the reward spawns currency particles for the earned
 * amount, twice that when doubled, then clears the earned total and hides the screen.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameLogicEngine;
using ModelShark;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// <summary>
/// Return screen that opens on EngineLoadFinished when coins were earned, and can double them
/// after an ad.
/// </summary>
public class WelcomeScreen : MonoBehaviour
{
    // --===  UI Texts
    [Header("Texts")]
    public TextMeshProUGUI Systems;
    public TextMeshProUGUI Enemies;
    public TextMeshProUGUI Money;
    public Color DoubledColor;
    public RectTransform Button;

    //--===  UI Buttons
    [Header("Buttons")]
    public Button TakeCommandButton;
    public Button DoubleRewardButton;
    public Image TakeCommandButtonImage;
    public Image DoubleRewardButtonImage;
    public TooltipTrigger DoubleRewardButtonTooltip;
    public Sprite NormalButton;
    public Sprite FocusedButton;

    [Header("Confirmation Window")]
    public GameObject ConfirmationWindow;
    //===========================================================================================================



    private enum States
    {
        AdsNotLoaded,
        NormalWait,
        Doubled
    };

    /// <summary>
    /// Starts at AdsNotLoaded as the first enum value; EngineLoadFinished also sets it explicitly.
    /// </summary>
    States state;
    /// <summary>
    /// The money text's colour before a double turns it to DoubledColor.
    /// </summary>
    private Color MoneyColor;
    private bool LoadingFinished;
    /// <summary>
    /// PlayerPrefs key whose presence, not its value, marks that the player has confirmed the ad
    /// offer once.
    /// </summary>
    private string OnceConfirmedKey = "OnceConfirmed";

    // Use this for initialization
    void Start()
    {
        // Captured before the object is hidden, so it holds the text's inspector colour.
        MoneyColor = Money.color;
        Engine.Instance.dispatcher.AddListener(EngineEventsHandler);
        // Hidden at start but still listening, since the event handler is what opens it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Engine.Instance.dispatcher.RemoveListener(EngineEventsHandler);
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case States.AdsNotLoaded:
                {
                    // Polled every frame while waiting; once ready the state leaves AdsNotLoaded
                    // and this branch stops running.
                    if (ads_manager.Instance.isReady)
                    {
                        SetState(States.NormalWait);
                    }
                    break;
                }
            case States.NormalWait: { break; }
            case States.Doubled: { break; }
        }
    }

    public void OnClick()
    {
        // Doubling never changes the stored total; the factor of two is applied only here and in
        // the Doubled text, e.g. 150 earned gives 300 coins.
        double CoinsBonus = Engine.Instance.world.moneys_earned;
        if (state == States.Doubled)
        {
            CoinsBonus *= 2;
        }
        UIParticleManager.Instance.CreateCurrencyUIparticles(CoinsBonus, 20, 1, 0, Button, UIParticleManager.CurrencyType.Money, 1.2f, 0, false);
        // Cleared after the particles take the amount, so a later EngineLoadFinished with nothing
        // earned will not reopen the screen.
        Engine.Instance.world.moneys_earned = 0;
        
        gameObject.SetActive(false);
    }

    public void EngineEventsHandler(int type)
    {
        if (type == (int)Engine.EventTypes.EngineLoadFinished)
        {
            Systems.text = Engine.Instance.world.systems_passed.ToString();
            Enemies.text = EngineUtilities.ConvertToString(Engine.Instance.world.enemies_killed);
            

            Money.text=EngineUtilities.ConvertToString(Engine.Instance.world.moneys_earned);
            // Stats are written on every load, but the screen opens only with a positive amount.
            if (Engine.Instance.world.moneys_earned > 0)
            {
                gameObject.SetActive(true);
                SetState(States.AdsNotLoaded);
                GUIAudioManager.Instance.Play(GUIAudioManager.Instance.WelcomeScreen, GUIAudioManager.Chanel.Common);
            }
        }
    }

    public void DoubleButtonPressed()
    {
        // The key's presence means the player confirmed once before, so the window is skipped.
        if (PlayerPrefs.HasKey(OnceConfirmedKey))
        {
            WatchVideoForDouble();
        }
        else
        {
            //not confirmed? show confirmation window
            ConfirmationWindow.SetActive(true);
        }
    }

    public void WatchVideoForDouble()
    {
        //save ad offer accepted flag
        if (PlayerPrefs.HasKey(OnceConfirmedKey) == false)
        {
            // Written once and saved immediately so the confirmation persists across sessions.
            PlayerPrefs.SetInt(OnceConfirmedKey, 1);
            PlayerPrefs.Save();
        }

        StatEngine.Instance.UserParamIncrement("ADS_OFFER_ACCEPTED", 1);
        ConfirmationWindow.SetActive(false);
        ads_manager.Instance.Show(AdsShowResultHandler, "WELCOME SCREEN", "Double coins", 1);
    }

    void AdsShowResultHandler(ShowResult res)
    {
        switch (res)
        {
            // Only a skip withholds the double; a failed ad grants it the same as a finished one.
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
            case ShowResult.Failed:
                SetState(States.Doubled);
                break;
        }
    }

    private void SetState(States new_state)
    {
        switch (new_state)
        {
            case States.AdsNotLoaded:
                {
                    TakeCommandButton.interactable = true;
                    TakeCommandButtonImage.sprite = NormalButton;
                    // A double on an earlier opening hid the double button and coloured the money.
                    DoubleRewardButton.gameObject.SetActive(true);
                    Money.color = MoneyColor;
                    // The tooltip stays enabled while the button is disabled, and is turned off
                    // once the ad is ready.
                    DoubleRewardButton.interactable = false;
                    DoubleRewardButtonImage.sprite = FocusedButton;
                    DoubleRewardButtonTooltip.enabled = true;
                    break;
                }
            case States.NormalWait:
                {
                    DoubleRewardButton.interactable = true;
                    // Forced closed before disabling so a tooltip already showing does not linger.
                    DoubleRewardButtonTooltip.ForceHideTooltip();
                    DoubleRewardButtonTooltip.enabled = false;
                    break;
                }
            case States.Doubled:
                {
                    DoubleRewardButton.gameObject.SetActive(false);
                    // Shows the doubled amount without changing moneys_earned; OnClick applies the
                    // same doubling.
                    Money.text=EngineUtilities.ConvertToString(Engine.Instance.world.moneys_earned * 2) + " (x2)";
                    Money.color = DoubledColor;
                    DoubleRewardButtonTooltip.enabled = false;
                    break;
                }
        }
        // Stored after the visuals, so Update acts on the new state from the next frame.
        state = new_state;
    }
}
