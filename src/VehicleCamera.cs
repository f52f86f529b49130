using UnityEngine;

/// <summary>
/// Follow camera for the player's vehicle; GameController copies each car's view settings here.
/// </summary>
public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float Angle;
}
