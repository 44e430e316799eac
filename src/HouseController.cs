using System.Collections.Generic;
using UnityEngine;

public class HouseController : MonoBehaviour
{
    public List<WallController> walls = new List<WallController>();

    // The house body takes the environment colour until the level is completed.
    public void prepare(){
        GetComponent<MeshRenderer>().material.color = Var.getWallColor(Var.getEnviromentColor());
    }

    public void PaintOnLevelCompleted(){
        GetComponent<MeshRenderer>().material.color = Var.getWallColor(walls[0].board.painterController.paintType);
    }
}
