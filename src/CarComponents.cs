using UnityEngine;

/// <summary>
/// Per-vehicle parts and settings that other scripts copy from the spawned car.
/// </summary>
public class CarComponents : MonoBehaviour
{
    public CameraViewSetting cameraViewSetting = new CameraViewSetting();
    public GameObject weaponBoxes;
    public Transform door2nd;
    public Transform sitPoint2;
    public GameObject handleTrigger2;

    [System.Serializable]
    public class CameraViewSetting
    {
        public float distance;
        public float height;
        public float Angle;
    }
}
