using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// One store product: its ID, its store type and what it gives.
/// </summary>
[System.Serializable]
public class PurchaseID_Controller
{
    public string purchaseID;
    public ProductType purchaseableType;
    public ItemType itemType;
}
