using UnityEngine;

/// <summary>
/// The game's sound manager, kept from the menu scene. The gameplay music plays on musicSource
/// until stopped, clicks on clickSource, and the fail or complete sound on levelEndSource until
/// stopped.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioClip gpSound;
    public AudioClip clickSound;
    public AudioClip levelFail;
    public AudioClip levelComplete;

    public AudioSource musicSource;
    public AudioSource clickSource;
    public AudioSource levelEndSource;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void playMusic_Sound(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void buttonClickSound()
    {
        clickSource.clip = clickSound;
        clickSource.Play();
    }

    public void gp_Sound_Stop()
    {
        musicSource.Stop();
    }

    public void gp_Sound_Resume()
    {
        musicSource.Play();
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        levelEndSource.clip = clip;
        levelEndSource.Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        levelEndSource.Stop();
    }
}
