using UnityEngine;

/// <summary>
/// A race checkpoint: its number along the track and its waypoint.
/// </summary>
public class NodeCounter : MonoBehaviour
{
    public int CheckPointNum;
    public WaypointNode node;
}
