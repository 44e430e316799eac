/*
 * Shows the skip-wall button with an elastic pop-in and hides it again.
 */
using UnityEngine;
using DG.Tweening;

public class UIGameplay : MonoBehaviour
{
    public GameObject skipWallButton;

    public void showSkipWallButton(){
        skipWallButton.SetActive(true);
        skipWallButton.transform.localScale = Vector3.zero;
        skipWallButton.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic, 1, 0.65f);
    }

    public void hideSkipWallButton(){
        // A pop-in still running is killed before hiding, so it cannot resume if the button is
        // shown again; showSkipWallButton resets the scale to zero anyway.
        skipWallButton.transform.DOKill(false);
        skipWallButton.SetActive(false);
    }
}
