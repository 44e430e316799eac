/*
 * Recolours a character by making every listed object's material show one quarter-by-quarter cell
 * of its texture. The paint type picks which cell is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterColorController : MonoBehaviour
{
    public List<GameObject> materials;

    public void changeColor(Var.WALL_PAINT type) {

        Vector2 size = new Vector2(0.25f, 0.25f);
        Vector2 offset = new Vector2(0.0f, 0.0f);

        // The scale shows a quarter of the texture on each axis, and the offset picks the cell:
        // GREEN starts at u 0, v 0.5. Unlisted types keep the offset (0, 0).
        if (type == Var.WALL_PAINT.SKY_BLUE){
            offset = new Vector2(0.5f, 0.75f);
        }  else if (type == Var.WALL_PAINT.YEALLOW){
            offset = new Vector2(0.0f, 0.75f);
        }  else if (type == Var.WALL_PAINT.RED){
            offset = new Vector2(0.25f, 0.75f);
        } else if (type == Var.WALL_PAINT.GREEN){
            offset = new Vector2(0.0f, 0.5f);
        } else if (type == Var.WALL_PAINT.VIOLET){
            offset = new Vector2(0.75f, 0.75f);
        }

        for (int i=0;i < materials.Count; i++){

            MeshRenderer mesh = materials[i].GetComponent<MeshRenderer>();
            mesh.material.mainTextureOffset = offset;
            mesh.material.mainTextureScale = size;

            }



    }



}
