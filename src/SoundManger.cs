/*
 * Awake stores the component in Instance so other scripts can reach it without a reference. Each
 * public method picks one clip field and passes it to PlayMusic or PlayEffect.
 */
using UnityEngine;

/// <summary>
/// Plays the music on musicSource (looping) and the one-shot sounds on effectsSource.
/// </summary>
public class SoundManger : MonoBehaviour
{
    public static SoundManger Instance;

    public AudioSource musicSource;
    public AudioSource effectsSource;

    public AudioClip mainMenuClip;
    public AudioClip gamePlayClip;
    public AudioClip raceModeClip;
    public AudioClip clubClip;
    public AudioClip btnClickClip;
    public AudioClip btnModeClickClip;
    public AudioClip playerHitedClip;

    void Awake()
    {
        Instance = this;
    }

    public void MainMenuSound()
    {
        PlayMusic(mainMenuClip);
    }

    public void GamePlay()
    {
        PlayMusic(gamePlayClip);
    }

    public void RaceModeSoundplay()
    {
        PlayMusic(raceModeClip);
    }

    public void ClubePlay()
    {
        PlayMusic(clubClip);
    }

    public void BtnClickSound()
    {
        PlayEffect(btnClickClip);
    }

    public void BtnModeClickSound()
    {
        PlayEffect(btnModeClickClip);
    }

    public void PlayerHitedSound()
    {
        PlayEffect(playerHitedClip);
    }

    void PlayMusic(AudioClip clip)
    {
        // Play restarts the source from the start, so calling the same music method twice starts
        // that track over again.
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    void PlayEffect(AudioClip clip)
    {
        // Every effect shares this one source, so a new effect cuts off any effect still playing,
        // while the music source keeps going.
        effectsSource.clip = clip;
        effectsSource.loop = false;
        effectsSource.Play();
    }
}
