/*
 * Offers a shield recharge when the engine raises OfferShieldRepair: with stored repairs it shows
 * a free button, otherwise a paid one. The paid price doubles after each purchase and the count
 * resets on LevelFinished. Each choice hides the offer and reports back through one of three
 * engine charge calls, except a paid attempt without enough currency, which opens the shop and
 * leaves the offer up.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using GameLogicEngine;

public class ShieldRepairOffer : MonoBehaviour {

    public GameObject Panel;
    public GameObject FreeButton;
    public GameObject PaidButton;
    public TextMeshProUGUI HowMuchOwn;
    public TextMeshProUGUI HowMuchCost;
    /// <summary>
    /// Paid repairs bought since the last LevelFinished; used as the price exponent.
    /// </summary>
    private int HowManyTimesOffer=0;
    public GameObject Shop;

    // Use this for initialization
    public void Start()
    {
        Engine.Instance.dispatcher.AddListener(OnEngineEvents);
        // Starts hidden; the listener stays registered while inactive so the offer event can show
        // it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Engine.Instance.dispatcher.RemoveListener(OnEngineEvents);
    }

    public void OnFreeUse()
    {
        gameObject.SetActive(false);
        FreeButton.SetActive(false);
        Engine.Instance.ChargeShieldForFree();
    }

    public void OnPaidUse()
    {
        // check money. If no - suggest to visit Shop
        double cost = 10 * Mathf.Pow(2, HowManyTimesOffer);
        // Price is 10 × 2^n, e.g. 10, 20, 40 for the first three paid repairs in a level,
        // recomputed with the same formula ShowPaid displayed.
        if (cost <= Engine.Instance.Player.GetHardCurrency())
        {
            gameObject.SetActive(false);
            PaidButton.SetActive(false);   // disable extra button
            Engine.Instance.ChargeShieldForMoney(cost);
            // Incremented after charging so the current purchase uses the old price.
            HowManyTimesOffer++;
        }
        else
        {
            Shop.SetActive(true);
        }
    }

    public void OnDecline()
    {
        gameObject.SetActive(false);
        Engine.Instance.ChargeShieldDecline();
    }

    private void ShowFree(int own)
    {
        HowMuchOwn.text = own.ToString();   // Number of segments available
        FreeButton.SetActive(true);
        PaidButton.SetActive(false);
        gameObject.SetActive(true);
    }

    private void ShowPaid()
    {
        double cost = 10 * Mathf.Pow(2, HowManyTimesOffer);
        HowMuchCost.text = cost.ToString();   
        PaidButton.SetActive(true);
        FreeButton.SetActive(false);
        gameObject.SetActive(true);
    }

    //=== Engine Event handlers
    public void OnEngineEvents(int msg)
    {
        switch ((Engine.EventTypes)msg)
        {
            case Engine.EventTypes.OfferShieldRepair:
                {
                    // The stored count is truncated to int for both the free/paid decision and the
                    // number shown.
                    int howMuchOwn = (int)Engine.Instance.Player.ShieldRepairs.Get();
                    GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PlayerZeroHP, GUIAudioManager.Chanel.Common);
                    if (howMuchOwn > 0)
                    {
                        ShowFree(howMuchOwn);
                    }
                    else
                    {
                        ShowPaid();
                    }
                    break;
                }

            case Engine.EventTypes.LevelFinished:
                {
                    HowManyTimesOffer = 0;      // reset counter of purchases for exponential growth of price
                    break;
                }

        }

    }

}
