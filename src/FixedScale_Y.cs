/*
 * In the editor only, copies the parent's x and z scale and sets y to FixeScale divided by the
 * parent's y. A parent y of 2 gives 0.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixedScale_Y : MonoBehaviour
{
	public GameObject parent;
	public float FixeScale = 1.0f;

	// Update is called once per frame
	void Update()
	{
        if (!Application.isPlaying){
            this.transform.localScale = new Vector3(parent.transform.localScale.x, FixeScale / parent.transform.localScale.y, parent.transform.localScale.z);
        }
	}
}
