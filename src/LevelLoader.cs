/*
 * Shows a loading panel and fills a bar step by step. When the bar reaches 0.8, it loads GamePlay
 * and records the first run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public class LevelLoader : MonoBehaviour
{
    bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;
    public PlayableDirector timeline;
    public GameObject SkipButton;

    private void OnEnable()
    {
        timeline.Pause();
    }
    public void LoadScene()
    {
        loadingPannel.SetActive(true);
        isLoading = true;
        SkipButton.SetActive(false);
    }
    private void Update()
    {
        if (isLoading)
        {
            // Each frame adds 0.01, so an empty bar reaches 0.8 after about 80 frames; the wait
            // depends on frame rate.
            loagingBar.fillAmount = loagingBar.fillAmount + 1f * 0.01f;
            if (loagingBar.fillAmount >= 0.8f)
            {
                isLoading = false;
                Application.LoadLevel("GamePlay");
                Data.Instance.SetFirstTimeRun(1);
            }
        }

    }
}
