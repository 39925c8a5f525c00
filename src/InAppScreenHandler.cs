/*
 * Drives a currency shop screen that shows the stored cash balance and forwards offer selections
 * to InAppHandler purchase calls. It refreshes the balance whenever InAppHandler reports cash
 * bought, and listens for that only while the screen is enabled. One offer is paid from the
 * balance itself, swapping cash for coins and then raising UpdateCashAndCoins so other listeners
 * can refresh.
 */
using UnityEngine;
using System;

public class InAppScreenHandler : MonoBehaviour
{
    private const int           BUY_COINS_COST_IN_CASH   = 100;
    private const int           COINS_FOR_CASH = 1000;
    public  TextMesh            currentCurrency;
    public  event Action        UpdateCashAndCoins;

    void Start()
    {
        InAppHandler.initialize();
        reloadCash();
    }

    void OnEnable()
    {
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.CashPurchased -= updateCash;
        // Clearing the event on disable drops every listener, so subscribers have to register
        // again each time the screen is shown.
        UpdateCashAndCoins = null;
    }

    private void updateCash(int c)
    {
        print("cash bought" + c);
        reloadCash();
    }

    private void reloadCash()
    {
        currentCurrency.text    = PreferenceManager.GetCash().ToString();
    }

    private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
    }

    private void Offer1Selected()
    {
        InAppHandler.Purchase_Cash1();
    }

    private void Offer2Selected()
    {
        InAppHandler.Purchase_Cash2();
    }

    private void Offer3Selected()
    {
        InAppHandler.Purchase_Cash3();
    }

    private void Offer4Selected()
    {
        InAppHandler.Purchase_Cash4();
    }

    private void Offer5Selected()
    {
        InAppHandler.Purchase_Cash5();
    }

    private void removeAdsSelected()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    private void Offer6Selected()
    {
        // Example: with 250 cash this leaves 150 cash and adds 1000 coins, while with 99 cash
        // nothing changes and no event is raised.
        if (PreferenceManager.GetCash() >= BUY_COINS_COST_IN_CASH)
        {
            PreferenceManager.addCash(-BUY_COINS_COST_IN_CASH);
            PreferenceManager.addCoins(COINS_FOR_CASH);
            reloadCash();
            if (UpdateCashAndCoins != null)
                UpdateCashAndCoins();
        }
    }
    private void resetAds()
    {

    }
    private void BackButtonPressed()
    {
        // Deactivating the object runs OnDisable, which unsubscribes from purchases and clears the
        // listeners.
        this.gameObject.SetActive(false);
    }
}
