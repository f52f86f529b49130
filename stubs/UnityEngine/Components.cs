// Stand-in for Unity's built-in components (Unity is the host and is not rebuilt here): colliders,
// Rigidbody, Animator, audio, sprites. They hold state only: nothing here simulates physics,
// animation or sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public float drag;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true after Play until Stop, even for a clip that does not loop, unlike
        /// Unity, where it turns false once the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
