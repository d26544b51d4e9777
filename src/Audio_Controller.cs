/*
 * Plays every sound in a scene by name through four AudioSources, using a lookup built from the
 * inspector list clipsData. Each play call checks the saved "Music" preference, where 1 means on
 * and 0 means off. Awake publishes the static Instance and sets the preference on first run. Start
 * fills the lookup, so the name-based calls work only after Start has run. The toggle flips the
 * preference, swaps the button sprite and sends the "bg" clip again, which then either plays or
 * stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Audio_Controller : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance that ran Awake; GUImanager and the sound toggle reach the music
    /// through it.
    /// </summary>
    public static Audio_Controller Instance;

    /// <summary>
    /// Inspector pair that maps a lookup name to a clip; Start copies each entry into clipsKey.
    /// </summary>
    [System.Serializable]
    public class AudioClipsa
    {
        public AudioClip clip;
        public string clipName;
    }

    public AudioSource soundSource;
    public AudioSource musicSource;
    public AudioSource OtherSource;
    public AudioSource OtherSource1;

    /// <summary>
    /// Index 1 is the button sprite shown while music is on, index 0 while it is off.
    /// </summary>
    public Sprite[] SoundONOFF;

    public GameObject SoundBtn;

    public List<AudioClipsa> clipsData = new List<AudioClipsa>();
    /// <summary>
    /// Start builds this from clipsData. Add throws on a repeated clipName, and the play methods
    /// throw KeyNotFoundException for a name that is not listed.
    /// </summary>
    Dictionary<string, AudioClip> clipsKey = new Dictionary<string, AudioClip>();


    private void Awake()
    {
        Instance = this;

        // GetInt returns 0 for an absent key, so music defaults to on at first launch; the marker
        // key keeps later launches from resetting the player's choice.
        if (PlayerPrefs.GetInt("IsInstalledFirst") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("IsInstalledFirst", 1);
        }
        musicSource.volume = 0.5f;
        // Only the scene at build index 0 sets the button sprite here.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                SoundBtn.gameObject.GetComponent<Image>().sprite = SoundONOFF[1];
            }
            else
            {
                SoundBtn.gameObject.GetComponent<Image>().sprite = SoundONOFF[0];
            }

        }
    }

    void Start()
    {
        for (int i = 0; i < clipsData.Count; i++)
        {
            clipsKey.Add(clipsData[i].clipName, clipsData[i].clip);
        }
        // When music is on, any clips assigned to the sources in the inspector start playing at
        // once.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            soundSource.Stop();
            musicSource.Stop();
            OtherSource.Stop();
            OtherSource1.Stop();
        }
        else
        {
            soundSource.Play();
            musicSource.Play();
            OtherSource.Play();
            OtherSource1.Play();
        }
        // Loop is a property of the source rather than the clip, so clips that PlayOneShot2
        // assigns later also repeat.
        OtherSource1.loop = true;
    }


    /// <summary>
    /// Stops the source before swapping the clip, so a repeated call restarts the sound instead of
    /// layering it. When music is off, the call only silences this source.
    /// </summary>
    public void PlayOneShot(string strName)
    {
        ///Shot sound management
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            soundSource.Stop();
            soundSource.clip = clipsKey[strName];
            soundSource.Play();
        }
        else
        {
            soundSource.Stop();
        }
    }

    /// <summary>
    /// Same gated pattern on OtherSource; sounds sent to different sources can overlap, while
    /// sounds on the same source replace each other.
    /// </summary>
    public void PlayOneShot1(string strName)
    {
        ///Shot sound management
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            OtherSource.Stop();
            OtherSource.clip = clipsKey[strName];
            OtherSource.Play();
        }
        else
        {
            OtherSource.Stop();
        }
    }

    /// <summary>
    /// Plays on OtherSource1, which Start set to loop, so its clip repeats until PlayOneShotStop
    /// runs or music is turned off.
    /// </summary>
    public void PlayOneShot2(string strName)
    {
        ///Shot sound management
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            OtherSource1.Stop();
            OtherSource1.clip = clipsKey[strName];
            OtherSource1.Play();
        }
        else
        {
            OtherSource1.Stop();
        }

    }
    public void PlayOneShotStop() {
        OtherSource1.Stop();
    }

    /// <summary>
    /// Both toggles call this with "bg" after writing the preference, so one call either restarts
    /// or stops the music.
    /// </summary>
    public void BGmusic(string str)
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicSource.Stop();
            musicSource.clip = clipsKey[str];
            musicSource.Play();
        }
        else
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// Handles only the stored values 0 and 1; any other value changes nothing. Example: a stored 1
    /// becomes 0, the sprite switches to index 0, and BGmusic then stops the music.
    /// </summary>
    public void SoundOnOFFController()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            SoundBtn.gameObject.GetComponent<Image>().sprite = SoundONOFF[1];
            Instance.BGmusic("bg");
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            SoundBtn.gameObject.GetComponent<Image>().sprite = SoundONOFF[0];
            Instance.BGmusic("bg");
        }
    }
}
