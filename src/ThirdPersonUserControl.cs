/*
 * HideAllGuns deactivates every object in guns; this class never shows them again.
 */
using UnityEngine;

public class ThirdPersonUserControl : MonoBehaviour
{
    public GameObject[] guns;

    public void HideAllGuns()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].SetActive(false);
        }
    }
}
