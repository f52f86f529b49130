using UnityEngine;

/// <summary>
/// Full-screen fade: FadeIn shows the panel, FadeOut hides it.
/// </summary>
public class FadeInFadeOut : MonoBehaviour
{
    public GameObject panel;

    public void FadeIn()
    {
        panel.SetActive(true);
    }

    public void FadeOut()
    {
        panel.SetActive(false);
    }
}
