// Stand-in for Unity's UnityEngine.UI, SceneManagement, Playables and EventSystems (Unity is the
// host and is not rebuilt here): the members the scripts call. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation
    {
    }

    // Records the scene asked for and unloads the current one: every scene object not kept by
    // DontDestroyOnLoad is destroyed. There are no scene files here to load.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError("Cannot load scene: invalid scene name (empty string)");
                return;
            }
            Engine.LoadScene(sceneName, -1);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(null, sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour
    {
        public PlayState state = PlayState.Playing;

        public void Pause() { state = PlayState.Paused; }
        public void Play() { state = PlayState.Playing; }
    }
}

namespace UnityEngine.EventSystems
{
}
