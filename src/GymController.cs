/*
 * Holds exercise position transforms and an animator set in the inspector.
 */
using UnityEngine;

public class GymController : MonoBehaviour
{
    private Transform playerCurrentPosition;
    public Transform[] exercisePositions;
    public Animator animator;

    private void Start()
    {

    }
}
