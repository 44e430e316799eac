using UnityEngine;

public class PainterController : MonoBehaviour
{
    public Var.CHARACTER_TYPE charType;
    public Var.WALL_PAINT paintType;

    public void prepare(Var.CHARACTER_TYPE type){
        charType = type;
        // The roller always paints yellow, which differs from the environment colour.
        paintType = Var.WALL_PAINT.YEALLOW;
        GetComponent<CharacterColorController>().changeColor(paintType);
    }
}
