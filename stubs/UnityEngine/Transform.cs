// Stand-in for Unity's Transform (Unity is the host and is not rebuilt here): a world position and
// rotation, and the parent/children hierarchy. No transform math is applied to children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Quaternion localRotation
        {
            get { return parentTransform == null ? rotation : Quaternion.Inverse(parentTransform.rotation) * rotation; }
            set { rotation = parentTransform == null ? value : parentTransform.rotation * value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// worldPositionStays is ignored: the world position and rotation are kept either way, as
        /// Unity does only when it is true.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Engine.Change(gameObject.Tree(), () =>
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = parent;
                if (parent != null)
                    parent.children.Add(this);
            });
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
