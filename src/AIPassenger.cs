using UnityEngine;

/// <summary>
/// The passenger that GuideText points at the car's second door, seat and handle trigger.
/// </summary>
public class AIPassenger : MonoBehaviour
{
    public Transform doorPoint;
    public Transform sitPoint;
    public GameObject triggerHandle;
}
