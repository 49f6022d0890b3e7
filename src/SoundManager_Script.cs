/*
 * Keeps one audio object alive across scene loads and plays the game's sounds on AudioSources on
 * its children, picked by child index: 0 for music, 2 for short effects, 3 for the level fail or
 * complete jingle and 4 for rain. The master and music sliders come from Menus_Script_Handler.msh,
 * bound in Start on the main menu, through initializer, or lazily by a change handler that finds
 * its reference null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SoundManager_Script : MonoBehaviour
{
  public GameObject ss, ms;
  public static SoundManager_Script _instance;
  public Slider volumeSilder, musicSilder;
  public AudioClip mmSound, gpSound_2, gpSound, buttonClick, levelFail, levelComplete, dingSound, engineSound, slidingsound, countdown, deathsound, rainSound, cashCollectSound, characterSound, startEngine, startRace, closeCrossSound,crashSound;
  public AudioClip hitSound;
  /// <summary>
  /// A copy that arrives with a newly loaded scene is destroyed, so the first instance and its
  /// playing music keep running.
  /// </summary>
  void Awake()
  {
    if (_instance == null)
    {
      _instance = this;
    }
    else if (_instance != this)
    {
      Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
  }

  /// <summary>
  /// Rebinds both sliders to the current menu, which is needed after a scene change because Start
  /// does not run again on the persistent object.
  /// </summary>
  public void initializer()
  {
    Debug.LogError("Initializer");
    volumeSilder = Menus_Script_Handler.msh.volumeSilder_ref;
    musicSilder = Menus_Script_Handler.msh.musicSilder_ref;
  }

  void Start()
  {
    Debug.LogError("Start");
    // The scene name must match exactly; in any other scene the sliders stay unbound until
    // initializer or a change handler fetches them.
    if (SceneManager.GetActiveScene().name == "Main_Menu")
    {
      volumeSilder = Menus_Script_Handler.msh.volumeSilder_ref;
      musicSilder = Menus_Script_Handler.msh.musicSilder_ref;
    }
  }
  public void changeVolume()
  {
    // A slider from an unloaded scene compares equal to null in Unity, so this check also
    // refetches the slider after a return to the menu.
    if (volumeSilder == null)
    {
      volumeSilder = Menus_Script_Handler.msh.volumeSilder_ref;
    }
     // AudioListener.volume scales all output, music included, while the music slider affects only
     // child 0.
     AudioListener.volume = volumeSilder.value;
     PlayerPrefs.SetFloat("savedVolume", volumeSilder.value);
  }

  public void changeMusic_Vol()
  {
    if (musicSilder == null)
    {
      musicSilder = Menus_Script_Handler.msh.musicSilder_ref;
    }
    transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
    PlayerPrefs.SetFloat("savedMusicVolume", musicSilder.value);
  }



  /// <summary>
  /// Applies a volume without writing it to PlayerPrefs; volumeSilder must already be bound.
  /// </summary>
  public void set_AudioListinerVolume(float temp)
  {
    AudioListener.volume = temp;
    volumeSilder.value = temp;
  }

  public void set_AudioListinerMusic(float temp)
  {
    transform.GetChild(0).GetComponent<AudioSource>().volume = temp;
    musicSilder.value = temp;
  }

  /// <summary>
  /// Each new track is forced to volume 0.08, whatever the music slider says.
  /// </summary>
  public void playMusic_Sound(AudioClip temp)
  {
    transform.GetChild(0).GetComponent<AudioSource>().clip = temp;
    transform.GetChild(0).GetComponent<AudioSource>().Play();
    transform.GetChild(0).GetComponent<AudioSource>().volume = 0.08f;
  }

  public void gp_Sound_Stop()
  {
    transform.GetChild(0).GetComponent<AudioSource>().Stop();
  }

  public void gp_Sound_Resume()
  {
    transform.GetChild(0).GetComponent<AudioSource>().Play();
  }

  /// <summary>
  /// Every effect method that uses child 2 shares one source, so starting one swaps the clip and
  /// cuts off any effect still playing.
  /// </summary>
  public void buttonClickSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void playCloseCrossSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = closeCrossSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void playCrashSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = crashSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void playHitSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = hitSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  /// <summary>
  /// Child 3 is a separate source, so this jingle can sound over music and effects; the caller
  /// passes the clip, such as levelFail or levelComplete.
  /// </summary>
  public void levelFail_Or_CompleteSound(AudioClip temp)
  {
    transform.GetChild(3).GetComponent<AudioSource>().clip = temp;
    transform.GetChild(3).GetComponent<AudioSource>().Play();
  }


  public void Stop_levelFail_Or_CompleteSound()
  {
    transform.GetChild(3).GetComponent<AudioSource>().Stop();
  }


  public void dingSoundEffect()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = dingSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void EngineSoundEffect()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = engineSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void CountDownEffect()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = countdown;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void DeathSoundEffect()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = deathsound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void slidingClickSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = slidingsound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void playRainMusic_Sound()
  {
    transform.GetChild(4).GetComponent<AudioSource>().clip = rainSound;
    transform.GetChild(4).GetComponent<AudioSource>().volume = 1f;
    transform.GetChild(4).GetComponent<AudioSource>().Play();
  }

  public void cashAddupSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = cashCollectSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void CharacterSelectSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = characterSound;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  /// <summary>
  /// Because the clip is swapped before Stop, this silences child 2 whatever it was playing.
  /// </summary>
  public void CharacterSelectSoundStop()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = characterSound;
    transform.GetChild(2).GetComponent<AudioSource>().Stop();
  }

  public void StartEngineSound()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = startEngine;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
  }

  public void RaceStartSoundEffect()
  {
    transform.GetChild(2).GetComponent<AudioSource>().clip = startRace;
    transform.GetChild(2).GetComponent<AudioSource>().Play();
      
        Debug.Log("race start");
  }
}
