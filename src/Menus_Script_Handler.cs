using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's hub: holds the volume sliders and brings back the saved volumes.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour
{
    public static Menus_Script_Handler msh;
    public Slider volumeSilder_ref, musicSilder_ref;

    void Awake()
    {
        msh = this;
    }

    void Start()
    {
        SoundManager_Script._instance.initializer();
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 1));
    }
}
