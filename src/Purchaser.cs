/*
 * Records remove-ads ownership in PlayerPrefs and reports to the UI through static events. These
 * announce the loading state around each store request and ask for a refresh of the buttons after
 * ownership is recorded.
 */
using System;
using UnityEngine;
using Store;

/// <summary>
/// Buys and restores the remove-ads product through the app store.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static event Action onPurchaseButtonsRefresh;
    public static event Action<bool> onPurchaseLoadingActivate;

    const string REMOVE_ADS = "remove_ads";

    void Start(){
        if (isAdsRemoved()){
            // interstitialsStopped lives only in memory, so it has to be set again from the stored
            // flag every time this component starts.
            SayKit.interstitialsStopped = true;
        }
    }

    public static bool isAdsRemoved(){
        return PlayerPrefs.GetInt("adsRemoved", 0) == 1;
    }

    // The loading layer shows until the store answers.
    public void BuyRemoveAds(){
        onPurchaseLoadingActivate?.Invoke(true);
        // The loading layer is turned off inside the callback whether or not the product was
        // bought, so a failed purchase still clears it.
        AppStore.Buy(REMOVE_ADS, (bool owned) => {
            if (owned) removeAds();
            onPurchaseLoadingActivate?.Invoke(false);
        });
    }

    public void RestorePurchases(){
        onPurchaseLoadingActivate?.Invoke(true);
        AppStore.Restore((string[] owned) => {
            // Only the remove-ads id matters here; any other owned ids are ignored.
            if (Array.IndexOf(owned, REMOVE_ADS) >= 0) removeAds();
            onPurchaseLoadingActivate?.Invoke(false);
        });
    }

    void removeAds(){
        // The stored flag comes first, so buttons refreshed by the event already read isAdsRemoved
        // as true.
        PlayerPrefs.SetInt("adsRemoved", 1);
        SayKit.interstitialsStopped = true;
        onPurchaseButtonsRefresh?.Invoke();
    }
}
