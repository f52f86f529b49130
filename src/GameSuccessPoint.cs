/*
 * Trigger volume: when a collider tagged ObjTag enters, it switches from the main camera to the
 * point camera, shows the optional particle object and sets GlobalConstant.isGameSuccess.
 */
using UnityEngine;

public class GameSuccessPoint : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject PointCamera;
    public GameObject successPartcile;
    public string ObjTag = "vehicle_collider";
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(ObjTag))
        {
            MainCamera.SetActive(false);
            PointCamera.SetActive(true);
            if (successPartcile != null)
                successPartcile.SetActive(true);
            GameSuccessCall();
        }
    }
    
    void GameSuccessCall()
    {
        GlobalConstant.isGameSuccess = true;
    }
   
}
