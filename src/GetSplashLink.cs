/*
 * Holds a static server URL string that other code sets and reads.
 */
using UnityEngine;

public class GetSplashLink : MonoBehaviour
{
    public static string mainServerUrl;
}
