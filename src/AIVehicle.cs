/*
 * Holds a single LastCamera reference and has no behaviour of its own.
 */
using UnityEngine;

public class AIVehicle : MonoBehaviour
{
    public GameObject LastCamera;
}
