using UnityEngine;
using DG.Tweening;

public class UIMenu : MonoBehaviour
{
    // The menu fades out and hides once the level starts.
    public void animateOnExit(){
        Sequence seq = DOTween.Sequence();
        seq.Append(GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetEase(Ease.InOutSine));
        seq.AppendCallback(() => {
            gameObject.SetActive(false);
        });
    }
}
