/*
 * Keeps one persistent audio player for the game. The first instance to wake becomes the shared
 * one, and later copies destroy their own objects; the static property can also find an instance
 * on demand. Every play method first reads the stored mute preference and does nothing when it is
 * set. Sound effects go through one source as overlapping one-shots, and music goes through the
 * other source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager _sharedSoundManager;

    public AudioSource BGMAudioSource;
    public AudioSource SFXAudioSource;

    public AudioClip buttonSound;
    public AudioClip wrongSound;
    public AudioClip levelUpSound;
    public AudioClip newBestSound;
    public AudioClip popSound;


    public static SoundManager sharedSoundManager
    {
        get
        {
            if (_sharedSoundManager == null)
            {
                _sharedSoundManager = FindObjectOfType<SoundManager>();
                DontDestroyOnLoad(_sharedSoundManager.gameObject);
            }

            return _sharedSoundManager;
        }
    }
    /// <summary>
    /// Awake claims the shared slot when it is empty. A second manager that loads later removes its
    /// whole GameObject, so only one pair of sources keeps playing.
    /// </summary>
    void Awake()
    {
        if (_sharedSoundManager == null)
        {
            _sharedSoundManager = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _sharedSoundManager)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void Start()
    {
        PlayBackgroundMusic();
    }

    /// <summary>
    /// A missing key reads as 0, so a fresh install starts unmuted. Any nonzero stored value counts
    /// as muted.
    /// </summary>
    public bool IsMuted()
    {
        int muteValue = PlayerPrefs.GetInt("MutePreference");

        if(muteValue == 0)
        {
            return false;
        }

        return true;
    }

    public void PlayPopSound()
    {
        if(IsMuted() == true)
        {
            return;
        }
        SFXAudioSource.PlayOneShot(popSound);
    }

    public void PlayButtonSound()
    {
        if(IsMuted() == true)
        {
            return;
        }
        SFXAudioSource.PlayOneShot(buttonSound); 
    }
    public void PlayWrongSound()
    {
        if(IsMuted() == true)
        {
            return;
        }
        SFXAudioSource.PlayOneShot(wrongSound);
    }
    public void PlayLevelUpSound()
    {
        if(IsMuted() == true)
        {
            return;
        }
        SFXAudioSource.PlayOneShot(levelUpSound);
    }
    
    public void PlayNewBestSound()
    {
        if(IsMuted() == true)
        {
            return;
        }
        SFXAudioSource.PlayOneShot(newBestSound);
    }

    /// <summary>
    /// Play restarts the clip from its beginning, whereas UnPause below resumes from where a pause
    /// left it.
    /// </summary>
    public void PlayBackgroundMusic()
    {
        if(IsMuted() == true)
        {
            return;
        }
        BGMAudioSource.Play();
    }

    public void UnPauseBackgroundMusic()
    {
        if(IsMuted() == true)
        {
            return;
        }
        BGMAudioSource.UnPause();
    }

    /// <summary>
    /// Not gated on mute, so it can silence the music whatever the preference is.
    /// </summary>
    public void StopBackgroundMusic()
    {
        BGMAudioSource.Stop();
    }

    // Mute button
    public void ToggleMute()
    {
        // Stores the inverse of the current state: 0 becomes 1, and 1 or any other nonzero value
        // becomes 0. IsMuted is then read again, so the music follows the value just saved.
        PlayerPrefs.SetInt("MutePreference", IsMuted() ? 0 : 1);

        if(IsMuted() == true)
        {
            StopBackgroundMusic();
        }
        else
        {
            PlayBackgroundMusic();
        }
    }
}
