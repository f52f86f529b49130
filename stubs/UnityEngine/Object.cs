// Stand-in for Unity's UnityEngine.Object (Unity is the host and is not rebuilt here): names,
// copies of objects with their children and components, destruction, and Unity's null check.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other == null ? destroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Gives only the name here; Unity adds the object's type in parentheses after it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, position, rotation);
        }

        /// <summary>
        /// Only a GameObject or a Component can be copied here; any other Object fails the cast,
        /// while Unity also copies other objects such as ScriptableObjects.
        /// </summary>
        static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.Clone(source, map, position, rotation);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0)
                Engine.Destroy(obj);
            else
                Engine.Schedule(null, t, () => Engine.Destroy(obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.Live)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is T found && !c.destroyed)
                        return found;
                }
            }
            return null;
        }
    }
}
