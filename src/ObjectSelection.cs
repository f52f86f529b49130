using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's item selection screen. Each item is an index with a lock object in locks; an
/// unlocked item has its lock hidden and is saved through Data.
/// </summary>
public class ObjectSelection : MonoBehaviour
{
    public static ObjectSelection Instance;
    public Text moneyText;
    public Transform selectionCamera;
    public GameObject[] locks;
    /// <summary>
    /// Index of the item currently shown; UnlockItem unlocks this one.
    /// </summary>
    public int currentItem;
    public ItemPack[] packs;

    private Vector3 cameraStartPosition;
    private Quaternion cameraStartRotation;

    void Awake()
    {
        Instance = this;
        // Remembered here so ResetCameraPos works even before the first frame.
        if (selectionCamera != null)
        {
            cameraStartPosition = selectionCamera.position;
            cameraStartRotation = selectionCamera.rotation;
        }
    }

    // Read each time the screen opens, so it shows saved data as it is now (after a data reset too).
    void OnEnable()
    {
        moneyText.text = Data.Instance.GetCoins() + "";
        for (int i = 0; i < locks.Length; i++)
        {
            locks[i].SetActive(!Data.Instance.GetItemUnlocked(i));
        }
    }

    public void ResetCameraPos()
    {
        selectionCamera.position = cameraStartPosition;
        selectionCamera.rotation = cameraStartRotation;
    }

    /// <summary>
    /// Reward for a watched store video: unlocks the item on show.
    /// </summary>
    public void UnlockItem()
    {
        Unlock(currentItem);
    }

    public void Unlockpack(int packNum)
    {
        for (int i = 0; i < packs[packNum].items.Length; i++)
        {
            Unlock(packs[packNum].items[i]);
        }
    }

    public void unlockalldone()
    {
        for (int i = 0; i < locks.Length; i++)
        {
            Unlock(i);
        }
    }

    void Unlock(int index)
    {
        Data.Instance.SetItemUnlocked(index, true);
        locks[index].SetActive(false);
    }

    [System.Serializable]
    public class ItemPack
    {
        public int[] items;
    }
}
