// Stand-in for the car-physics asset's controller, which is not rebuilt: it holds the two
// steering flags that CarController sets, and drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool autoFindButtons;
}
