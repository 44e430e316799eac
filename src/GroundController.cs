using UnityEngine;

public class GroundController : MonoBehaviour
{
    // Rises during the level-completed finale.
    public GameObject gradient;
}
