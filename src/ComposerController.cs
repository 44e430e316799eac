/*
 * At start, caps the frame rate at 60, then prepares each WallController directly under
 * levelParent and hides its painter. Children without a WallController are skipped.
 */
using UnityEngine;

public class ComposerController : MonoBehaviour
{

    public GameObject levelParent;

    // Use this for initialization
    void Start()
    {


		Application.targetFrameRate = 60;

        foreach (Transform child in levelParent.transform)
        {

            WallController lvlCtrl = child.GetComponent<WallController>();

            if (lvlCtrl != null) {
                lvlCtrl.prepare ();
                lvlCtrl.showPainter(false);
            }

        }

    }

    // Update is called once per frame
    void Update()
    {
    }

}
