/*
 * prepare pops the popup in: it kills any tween on it, sets its scale to zero, then springs it
 * elastically to full size over 0.5 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ExitLayerController : MonoBehaviour {

	public GameObject popup;

	public GameObject yesButton;
	public GameObject noButton;

	public void prepare(){


		popup.transform.DOKill (false);
		popup.transform.localScale = Vector3.zero;

		popup.transform.DOScale (Vector3.one, 0.5f)
			.SetEase(Ease.OutElastic, 1, 0.65f)
			.SetId(222665);

	}

}
