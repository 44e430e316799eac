using UnityEngine;

public class RoofScript : MonoBehaviour
{
    // Scaled to the house's size.
    public GameObject scaler;
}
