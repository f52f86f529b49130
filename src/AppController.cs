/*
 * Holds only the static adShowing flag, which VungleScript clears when an ad finishes.
 */
using UnityEngine;

public class AppController : MonoBehaviour
{
    public static bool adShowing;
}
