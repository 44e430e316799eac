/*
 * In the editor only, rounds this object's x and z scale down to whole numbers every frame, so
 * prepare gets an exact tile grid. The y scale is left unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoardScaleHelper : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
        if (!Application.isPlaying){
            this.transform.localScale = new Vector3(Mathf.FloorToInt(this.transform.localScale.x), this.transform.localScale.y, Mathf.FloorToInt(this.transform.localScale.z));
        }
	}
}
