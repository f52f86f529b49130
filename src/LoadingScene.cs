/*
 * Waits one second, then loads the scene asynchronously that matches GlobalConstant.Mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        Invoke("LoadScene", 1f);
    }

    void LoadScene()
    {
        // Modes 1 to 7 each map to a scene name in turn; any other value loads nothing.
        if (GlobalConstant.Mode == 1)
        {
            SceneManager.LoadSceneAsync("Chasing");
        }
        else if (GlobalConstant.Mode == 2)
        {
            SceneManager.LoadSceneAsync("MegaRamp");
        }
        else if (GlobalConstant.Mode == 3)
        {
            SceneManager.LoadSceneAsync("OpenShooting");
        }
        else if (GlobalConstant.Mode == 4)
        {
            SceneManager.LoadSceneAsync("Racing");
        }
        else if (GlobalConstant.Mode == 5)
        {
            SceneManager.LoadSceneAsync("");
        }
        else if (GlobalConstant.Mode == 6)
        {
            SceneManager.LoadSceneAsync("OpenWorld");
        }
        else if (GlobalConstant.Mode == 7)
        {
            SceneManager.LoadSceneAsync("StuntMode");
        }
    }
}
