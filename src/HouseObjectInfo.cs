using UnityEngine;

/// <summary>
/// A marker on a wall: it blocks size_x by size_y tiles from its local x,z corner.
/// </summary>
public class HouseObjectInfo : MonoBehaviour
{
    public int size_x = 1;
    public int size_y = 1;
}
