/*
 * Places the player's vehicle for the selected level and sets up the level's props. Awake copies
 * the level number from the shared Gameplay_Script_Handler.gsh and turns on the first stage flag.
 * Start then picks one of three activation methods based on that number. Each activation method
 * sets GameConstant.vehicle_no and takes the matching entry of gsh.VehicleNo as gsh.Player. It
 * then moves the player to the spawn point of the stage flags that are set, switches parking areas
 * and dummy vehicles, and hands the player to the RCC camera. A separate coroutine waits four
 * seconds and then asks the gameplay handler to show the primary objectives.
 */
using System.Collections;
using UnityEngine;

public class LevelViewModel_Handler : MonoBehaviour
{
    [Header("### Primary and Secondary Objective Text ###")]
    public string      objectiveText;                //primary objective text
    public string[]    secObjective;                 //array of secondary objective text.

    [Header("### Does it contain a Cut Scene? ###")]
    [Header("-- Leave it unchecked if does not contain any cut scene --")]
    public bool containsCutScene;                    //cut scene enable?
    /// <summary>
    /// The inspector value is replaced in Awake by the level stored on the gameplay handler, and
    /// Start compares it against the values 1 to 10.
    /// </summary>
    public int selectedLevel_Prefs = 0;              //selected level by user in main menu;



    public GameObject[] No_of_Parkings;                      // all parking area in the level



    /// <summary>
    /// This is a coroutine, so it does nothing unless it is run through StartCoroutine.
    /// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the objectives are never
    /// shown.
    /// </summary>
    public  IEnumerator cutSceneInitilized() //initialize cut scene
    {
        yield return new WaitForSeconds(4f);
        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }




    public GameObject rccCam;
    public Transform spawnPos;
    public Transform spawnPos2;
    public Transform spawnPos3;
    public Transform spawnPos4;
    public Transform spawnPos_opponent;
    public GameObject parking1;
    public GameObject parking2;
    public GameObject parking3;
    public GameObject parking4;




    public int parking_counter = 1;



    void Awake()
    {
        // This reads from the static gsh instance, which must be assigned before this Awake runs
        // or the line throws a NullReferenceException. Awake runs before Start, so Start can
        // branch on the copied value.
        selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
        // This forces the first stage flag on whatever the inspector says. The other three flags
        // keep their assigned values.
        first = true;

    }




    [Header("### Dummy GameObjects ###")]
    public GameObject dummyTruck;
    public GameObject dummyTank_1;
    public GameObject dummyTank_2;
    public GameObject dummyRussianTank_1;
    public GameObject dummyRussianTank_2;

    /// <summary>
    /// The stage flags are tested one after another with plain if, not else-if, so when several are
    /// true the last one decides the spawn point. For example, with first and second both true the
    /// player ends at spawnPos2, and parking1 is switched on and then off again while parking2
    /// stays on.
    /// </summary>
    public bool first, second, third, fourth;

    void Start()
    {

        // Levels 2, 4 and 9 use the tank, 5 and 7 the Russian tank, and 1, 3, 6, 8 and 10 the
        // truck. Any other value, such as the default 0, activates no vehicle and leaves the
        // camera untouched.
        if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 4 || selectedLevel_Prefs == 9)
        {
            TankActive();
        }
        else if (selectedLevel_Prefs == 5 || selectedLevel_Prefs == 7)
        {
            RussianTankActive();
        }
        else if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 6 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 10)
        {
            TruckActive();
        }
    }
    public void TruckActive()
    {
        // vehicle_no and the VehicleNo index are kept equal (0 here, 1 and 2 in the tank methods),
        // so code that reads GameConstant.vehicle_no sees the same vehicle as gsh.Player.
        GameConstant.vehicle_no = 0;
        Gameplay_Script_Handler.gsh.Player = Gameplay_Script_Handler.gsh.VehicleNo[0];

        if (first)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos.rotation;
            parking1.SetActive(true);
            // Levels 3 and 8 show the same two dummy tanks at the first stage.
            if (selectedLevel_Prefs == 3)
            {
                dummyTank_1.SetActive(true);
                dummyRussianTank_1.SetActive(true);
            }
            if (selectedLevel_Prefs == 8)
            {
                dummyTank_1.SetActive(true);
                dummyRussianTank_1.SetActive(true);
            }


        }
        if (second)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos2.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos2.rotation;
            // Each later stage switches off only the previous stage's parking area, so stages are
            // expected to advance one at a time: going from first straight to third would leave
            // parking1 active.
            parking1.SetActive(false);
            parking2.SetActive(true);
        }
        if (third)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos3.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos3.rotation;
            parking2.SetActive(false);
            parking3.SetActive(true);
        }
        if (fourth)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos4.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos4.rotation;
            parking3.SetActive(false);
            parking4.SetActive(true);
            // At the fourth stage of level 10 the dummy set is swapped: the truck and dummy tank 1
            // are hidden, and dummy tank 2 and dummy Russian tank 1 are shown.
            if (selectedLevel_Prefs == 10)
            {
                dummyTruck.SetActive(false);
                dummyTank_1.SetActive(false);
                dummyTank_2.SetActive(true);
                dummyRussianTank_1.SetActive(true);
            }
        }

        // The player is enabled only after its position and rotation are set, so it appears at the
        // chosen spawn point.
        Gameplay_Script_Handler.gsh.Player.SetActive(true);
        rccCam.SetActive(true);
        // The camera object is activated before SetPlayerCar points the RCC camera at the chosen
        // vehicle.
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(Gameplay_Script_Handler.gsh.Player);
        // systemMemorySize is reported in megabytes, so 4200 separates devices with about 4 GB or
        // less. Both outcomes turn off damage on the RCC car controller and set the far clip plane
        // to 200 units.
        if (SystemInfo.systemMemorySize <= 4200)
        {
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            // The camera is found through the first child of the first child of rccCam. Reordering
            // that hierarchy, or removing the Camera component from it, makes this line throw.
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
        else
        {
            Debug.Log(Gameplay_Script_Handler.gsh.Player.name + " = Gameplay_Script_Handler.gsh.Player.name");
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
    }
    public void TankActive()
    {
        GameConstant.vehicle_no = 1;
        Gameplay_Script_Handler.gsh.Player = Gameplay_Script_Handler.gsh.VehicleNo[1];

        if (first)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos.rotation;
            // Start calls this method only for levels 2, 4 and 9, so on that path the dummy truck
            // is always shown at the first stage.
            if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 4 || selectedLevel_Prefs == 9)
            {
                dummyTruck.SetActive(true);
            }
            parking1.SetActive(true);
        }
        if (second)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos2.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos2.rotation;
            parking1.SetActive(false);
            parking2.SetActive(true);
            // Extra dummies at the second stage depend on the level: level 7 adds the Russian tank
            // and level 10 adds the truck.
            if (selectedLevel_Prefs == 7)
            {
                dummyRussianTank_1.SetActive(true);
            }
            if (selectedLevel_Prefs == 10)
            {
                dummyTruck.SetActive(true);
            }
        }
        if (third)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos3.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos3.rotation;
            parking2.SetActive(false);
            parking3.SetActive(true);
        }
        if (fourth)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos4.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos4.rotation;
            parking3.SetActive(false);
            parking4.SetActive(true);
        }

        Gameplay_Script_Handler.gsh.Player.SetActive(true);
        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(Gameplay_Script_Handler.gsh.Player);
        if (SystemInfo.systemMemorySize <= 4200)
        {
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
        else
        {
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
    }
    public void RussianTankActive()
    {
        GameConstant.vehicle_no = 2;
        // Index 2 of VehicleNo must hold the Russian tank, matching vehicle_no 2.
        Gameplay_Script_Handler.gsh.Player = Gameplay_Script_Handler.gsh.VehicleNo[2];
        if (first)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos.rotation;
            parking1.SetActive(true);
        }
        if (second)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos2.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos2.rotation;
            parking1.SetActive(false);
            parking2.SetActive(true);
            // At the second stage of levels 4 and 9, dummy tank 1 takes the place of dummy Russian
            // tank 1.
            if (selectedLevel_Prefs == 4)
            {
                dummyRussianTank_1.SetActive(false);
                dummyTank_1.SetActive(true);
            }
            if (selectedLevel_Prefs == 9)
            {
                dummyRussianTank_1.SetActive(false);
                dummyTank_1.SetActive(true);
            }
        }
        if (third)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos3.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos3.rotation;
            parking2.SetActive(false);
            parking3.SetActive(true);
            // Level 10 adds dummy tank 1 at the third stage.
            if (selectedLevel_Prefs == 10)
            {
                dummyTank_1.SetActive(true);
            }
        }
        if (fourth)
        {
            Gameplay_Script_Handler.gsh.Player.transform.position = spawnPos4.position;
            Gameplay_Script_Handler.gsh.Player.transform.rotation = spawnPos4.rotation;
            parking3.SetActive(false);
            parking4.SetActive(true);
        }

        Gameplay_Script_Handler.gsh.Player.SetActive(true);
        rccCam.SetActive(true);
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(Gameplay_Script_Handler.gsh.Player);
        // The player must carry an RCC_CarControllerV3 component, otherwise the useDamage
        // assignment in either branch throws.
        if (SystemInfo.systemMemorySize <= 4200)
        {
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
        else
        {
            Gameplay_Script_Handler.gsh.Player.GetComponent<RCC_CarControllerV3>().useDamage = false;
            rccCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 200f;
        }
    }
}
