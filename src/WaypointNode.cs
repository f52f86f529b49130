using UnityEngine;

/// <summary>
/// One waypoint of the race track; nextNode is the one after it.
/// </summary>
public class WaypointNode : MonoBehaviour
{
    public Transform nextNode;
}
