/*
 * ShowBuyPoint activates buyPoint; this class never hides it again.
 */
using UnityEngine;

public class CarActivationController : MonoBehaviour
{
    public GameObject buyPoint;

    public void ShowBuyPoint()
    {
        buyPoint.SetActive(true);
    }
}
