// Not Unity's API: the host's loop that the Unity player runs around the scripts, for the example
// and the tests (Unity is the host and is not rebuilt here). Frame advances time, runs the Invokes
// and coroutine waits that are due, then Start and Update; Prefab takes an object built in code out
// of the scene as a prefab asset is; Reset empties the scene, PlayerPrefs, time and pending calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public double due;
            public Action action;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public double due;
            public int frame;
            public WWW www;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> pending = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int suspended;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double now;
        static int frameCount;

        // The scene that the scripts last asked to load (its name or build index), the build index
        // of the scene loaded now, and the last URL that Application.OpenURL opened.
        public static string LoadedScene;
        public static int SceneIndex;
        public static string OpenedUrl;

        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            foreach (KeyCode key in pressed)
                keysDown.Add(key);
            pressed.Clear();
            Time.deltaTime = deltaTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;

            pending.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Pending p in pending.ToArray())
            {
                if (p.due > now + 1e-6 || !pending.Contains(p))
                    continue;
                pending.Remove(p);
                if ((object)p.owner == null || !p.owner.destroyed)
                    Guard(p.action);
            }
            // Waiting coroutines resume here, before Start and Update; Unity resumes them after
            // Update.
            foreach (Routine r in routines.ToArray())
            {
                bool due = r.www != null ? r.www.isDone : r.due > 0 ? r.due <= now + 1e-6 : r.frame < frameCount;
                if (due && routines.Contains(r))
                    Step(r);
            }

            var live = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.Live)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                        live.Add(b);
                }
            }
            foreach (Behaviour b in live)
            {
                if (!b.started && b.enabled && !b.destroyed && b.owner.Live)
                {
                    b.started = true;
                    // The result is dropped, so the body of an IEnumerator Start never runs; Unity
                    // runs such a Start as a coroutine.
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && b.enabled && !b.destroyed && b.owner.Live)
                    Call(b, "Update");
            }
            keysDown.Clear();
        }

        // Runs frames until that much scaled time has passed (one frame while time is stopped).
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            double end = now + seconds - 1e-6;
            do
            {
                Frame(deltaTime);
            } while (now < end && Time.timeScale > 0);
        }

        // The key is down during the next frame only.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static GameObject Prefab(GameObject go)
        {
            var tree = go.Tree();
            Change(tree, () => go.isPrefab = true);
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            pending.Clear();
            routines.Clear();
            pressed.Clear();
            keysDown.Clear();
            suspended = 0;
            now = 0;
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            QualitySettings.SetQualityLevel(0, true);
            Screen.sleepTimeout = 0;
            PlayerPrefs.DeleteAll();
            LoadedScene = null;
            SceneIndex = 0;
            OpenedUrl = null;
            ChartboostSDK.Chartboost.Reset();
            ChartboostSDK.CBSettings.Reset();
            global::AdMob.Reset();
            global::AppLovin.Reset();
            global::Vungle.Reset();
            Advertisements.Advertisement.Reset();
            Purchasing.UnityPurchasing.Reset();
            HWRWeaponSystem.WeaponSystem.Reset();
        }

        /// <summary>
        /// This only records the scene and destroys the old roots at once; no new scene's objects
        /// are created.
        /// </summary>
        internal static void LoadScene(string name, int index)
        {
            LoadedScene = name ?? index.ToString();
            SceneIndex = index;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.isPrefab && !go.keepOnLoad && !go.destroyed)
                    Destroy(go);
            }
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action)
        {
            pending.Add(new Pending { owner = owner, due = now + seconds, action = action });
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null)
                return;
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more || r.owner.destroyed)
            {
                routines.Remove(r);
                return;
            }
            object current = r.body.Current;
            r.www = current as WWW;
            r.due = current is WaitForSeconds wait ? now + Math.Max(wait.seconds, 1e-9) : 0;
            r.frame = frameCount;
        }

        // Applies a change of activation, parenting or prefab state to these objects and calls
        // Awake/OnEnable or OnDisable on those whose liveness it changed.
        internal static void Change(List<GameObject> tree, Action change)
        {
            var was = tree.ConvertAll(go => go.Live);
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool live = tree[i].Live;
                if (live && !was[i])
                {
                    foreach (Component c in tree[i].components.ToArray())
                        Wake(c);
                }
                else if (!live && was[i])
                {
                    Sleep(tree[i]);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.owner.Live)
                Call(c, "OnEnable");
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enabled && b.awoken)
                    Call(c, "OnDisable");
            }
            routines.RemoveAll(r => r.owner.owner == go);
        }

        /// <summary>
        /// This takes effect at once; Unity's Destroy waits until the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                var tree = go.Tree();
                Change(tree, () => go.destroyed = true);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                        c.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabled && b.awoken && c.owner.Live)
                    Call(c, "OnDisable");
                c.destroyed = true;
                c.owner.components.Remove(c);
                routines.RemoveAll(r => r.owner == c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Copies a GameObject with its children and components; a field that points into the
        // original's hierarchy points into the copy's.
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Vector3? position, Quaternion? rotation)
        {
            suspended++;
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            suspended--;
            foreach (GameObject go in copy.Tree())
            {
                if (go.Live)
                {
                    foreach (Component c in go.components.ToArray())
                        Wake(c);
                }
            }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = clone;
                copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).isEnabled = b.isEnabled;
            // Every field is copied, including private and non-serialized ones; Unity's
            // Instantiate copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
                return mapped;
            // Only arrays are copied element by element; a List field ends up shared by the
            // original and the copy, whereas Unity gives the copy its own list.
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // Calls a script's message method (public or private, no arguments) as Unity does.
        internal static object Call(Component c, string methodName)
        {
            Type type = c.GetType();
            string key = type.FullName + ":" + methodName;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            object result = null;
            if (m != null)
                Guard(() => result = m.Invoke(c, null));
            return result;
        }

        // As in Unity, an exception in a script is logged and the loop goes on.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
