/*
 * Holds the rate popup and the star count its buttons choose; animate pops the popup up from zero
 * scale with an elastic ease.
 */
using UnityEngine;
using DG.Tweening;

public class AndroidRateController : MonoBehaviour
{
    public GameObject popup;

    // Set by the star buttons, 1 to 5.
    public int selectedStars = 0;

    public void didSelectStar(int stars){
        selectedStars = stars;
    }

    public void animate(){
        popup.transform.localScale = Vector3.zero;
        popup.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic, 1, 0.65f);
    }
}
