/*
 * Holds the settings popup and its remove-ads button. Opening the layer refreshes that button and
 * replays the elastic pop-in of the popup.
 */
using UnityEngine;
using DG.Tweening;

public class SettingsLayerController : MonoBehaviour
{
    public GameObject popup;
    public GameObject removeAdsButton;

    public void animateOnEnter(){
        refreshRemoveAdsButton();
        // A pop-in still running from an earlier opening is stopped first; otherwise it would keep
        // scaling the popup after the reset to zero.
        popup.transform.DOKill(false);
        popup.transform.localScale = Vector3.zero;
        popup.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic, 1, 0.65f);
    }

    // The remove-ads button shows only while ads are not removed.
    public void refreshRemoveAdsButton(){
        removeAdsButton.SetActive(!Purchaser.isAdsRemoved());
    }
}
