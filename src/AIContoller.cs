using UnityEngine;

/// <summary>
/// Scene access point for the vehicle camera.
/// </summary>
public class AIContoller : MonoBehaviour
{
    public static AIContoller manager;
    public VehicleCamera vehicleCamera;

    void Awake()
    {
        manager = this;
    }
}
