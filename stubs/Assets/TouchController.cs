// Stand-in for the touch controls asset: only the zone and stick switches the scripts set.
using System;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones = new TouchZone[0];
    public TouchStick[] sticks = new TouchStick[0];
}

[Serializable]
public class TouchZone
{
    public bool disableGui;
    public bool enableGetButton;
}

[Serializable]
public class TouchStick
{
    public bool disableGui;
    public bool enableGetAxis;
}
