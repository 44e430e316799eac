using UnityEngine;
using DG.Tweening;

public class UILevelCompleted : MonoBehaviour
{
    public GameObject removeAdsButton;

    public void animate(){
        refreshRemoveAdsButton();
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = 0;
        group.DOFade(1, 0.5f).SetEase(Ease.InOutSine);
    }

    // The remove-ads button shows only while ads are not removed.
    public void refreshRemoveAdsButton(){
        removeAdsButton.SetActive(!Purchaser.isAdsRemoved());
    }
}
