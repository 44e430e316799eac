/*
 * In the editor only, sets x and y to FixeScale divided by parent_X_Y's x and y scale, and copies
 * z directly from parent_Z's z scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixedScale_Y_X : MonoBehaviour
{
	public GameObject parent_X_Y;
	public GameObject parent_Z;
	public float FixeScale = 1.0f;

	// Update is called once per frame
	void Update()
	{
        if (!Application.isPlaying){
            this.transform.localScale = new Vector3(FixeScale / parent_X_Y.transform.localScale.x, FixeScale / parent_X_Y.transform.localScale.y, parent_Z.transform.localScale.z);
        }
	}
}
