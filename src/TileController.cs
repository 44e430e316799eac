using UnityEngine;

public class TileController : MonoBehaviour
{
    public int x_pos;
    public int z_pos;

    public bool isPainterStartTile = false;
    // A used tile is blocked by a window or a door.
    public bool isUsed = false;
    public bool isPainted = false;
}
