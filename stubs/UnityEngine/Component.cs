// Stand-in for Unity's Component, Behaviour and MonoBehaviour (Unity is the host and is not rebuilt
// here): Invoke and coroutines run on the host loop in Engine.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner == null) base.name = value; else owner.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return owner.tag == tag;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awoken && owner != null && owner.Live)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Engine.Call(this, methodName));
        }

        public void CancelInvoke()
        {
            Engine.pending.RemoveAll(p => p.owner == this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine, null);
            // The returned Coroutine is an empty handle; Unity's StopCoroutine accepts one, but
            // only the name form exists here.
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
            return new Coroutine();
        }

        // As in Unity, this stops only the coroutines started by this name.
        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
