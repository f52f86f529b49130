// Stand-in for the minimap asset's item: only hides its icon.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject icon;

    public void HideItem()
    {
        if (icon != null)
        {
            icon.SetActive(false);
        }
    }
}
