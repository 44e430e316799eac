/*
 * In the editor only, sets y and z to FixeScale divided by parent's y and z scale, and copies x
 * directly from parent2's x scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixedScale_Y_Z : MonoBehaviour
{
	public GameObject parent;
    public GameObject parent2;
	public float FixeScale = 1.0f;

	// Update is called once per frame
	void Update()
	{
        if (!Application.isPlaying){
            this.transform.localScale = new Vector3(parent2.transform.localScale.x, FixeScale / parent.transform.localScale.y, FixeScale / parent.transform.localScale.z);
        }
	}
}
