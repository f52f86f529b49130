using UnityEngine;

/// <summary>
/// The player's guide arrow and its current target, plus the bag carried from the pizza shop.
/// </summary>
public class ArrowManager : MonoBehaviour
{
    public Transform target;
    public GameObject arrow;
    public GameObject bag;

    public void BagOn()
    {
        bag.SetActive(true);
    }
}
