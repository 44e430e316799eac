/*
 * In the editor only, sets each axis to FixeScale divided by the parent's scale. With a parent
 * scale of 4 and FixeScale 1 this gives 0.25, for a combined scale of 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixedScale : MonoBehaviour
{
	public GameObject parent;
	public float FixeScale = 1.0f;

	// Update is called once per frame
	void Update()
	{
        if (!Application.isPlaying){
            this.transform.localScale = new Vector3(FixeScale / parent.transform.localScale.x, FixeScale / parent.transform.localScale.y, FixeScale / parent.transform.localScale.z);
        }
	}
}
