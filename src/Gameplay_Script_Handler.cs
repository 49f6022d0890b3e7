using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's hub: the scripts reach the player, the camera, the progress bars, the race
/// flags and the result panels through gsh.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
    public static Gameplay_Script_Handler gsh;

    public int selectedLevel_Prefs;
    public GameObject Player;
    public GameObject[] VehicleNo;                   // 0 truck, 1 tank, 2 second tank type
    public GameObject rccCamera;
    public Image player_DistanceFiller, enemy_DistanceFiller;
    public bool beat_player, secondposToFail, rank_first, timeoverToFail, isRewardedVideo_timeover;
    public GameObject RewardedVideoDialogue_timeover;
    public GameObject objectivePanel, levelCompletePanel, levelFailPanel;
    public Text objectiveText, rankText;
    public LevelViewModel_Handler levelViewModel;

    /// <summary>
    /// Runs before LevelViewModel_Handler.Awake, which copies the level chosen in the menu from here.
    /// </summary>
    void Awake()
    {
        gsh = this;
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.currentLevelpref);
        // A new race: nobody has crossed a finish line yet.
        FinishLineScript.once = false;
    }

    void Start()
    {
        if (levelViewModel.containsCutScene)
        {
            StartCoroutine(levelViewModel.cutSceneInitilized());
        }
        else
        {
            showPrimaryObjectives();
        }
    }

    public void showPrimaryObjectives()
    {
        objectivePanel.SetActive(true);
        objectiveText.text = levelViewModel.objectiveText;
    }

    public void RccControlsDeActive()
    {
        Player.GetComponent<RCC_CarControllerV3>().canControl = false;
    }

    public void level_complete_dailoug()
    {
        levelCompletePanel.SetActive(true);
        SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
    }

    public void level_complete_dailoug_Multiple()
    {
        rankText.text = rank_first ? "1st" : "2nd";
        level_complete_dailoug();
    }

    public void level_fail_dailoug()
    {
        levelFailPanel.SetActive(true);
        SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
    }
}
