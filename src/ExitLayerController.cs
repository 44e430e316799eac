using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ExitLayerController : MonoBehaviour {

	public GameObject popup;

	public GameObject yesButton;
	public GameObject noButton;

	public void prepare(){


		// Earlier tweens are killed first so a running pop-in cannot fight the restart from zero.
		popup.transform.DOKill (false);
		popup.transform.localScale = new Vector3 (0, 0, 0);

		popup.transform.DOScale (new Vector3(1.0f, 1.0f, 1.0f), 0.5f)
			.SetEase(Ease.OutElastic, 1, 0.65f)
			.SetId(222665);

	}

}
