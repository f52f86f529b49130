// Stand-in for the HWR Weapon System asset's object pool: no pooling; it instantiates the prefab
// and destroys it after its lifetime.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponSystem : MonoBehaviour
    {
        public static ObjectPool Pool { get; private set; }

        void Awake()
        {
            Pool = new ObjectPool();
        }

        internal static void Reset()
        {
            Pool = null;
        }
    }

    public class ObjectPool
    {
        public GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, float lifeTime)
        {
            GameObject obj = UnityEngine.Object.Instantiate(prefab, position, rotation);
            UnityEngine.Object.Destroy(obj, lifeTime);
            return obj;
        }
    }
}
