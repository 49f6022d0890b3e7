/*
 * Holds shared values in static fields: PlayerPrefs key names that other scripts read and write,
 * plus selection and screen state that stays in memory across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameConstant : MonoBehaviour
{
    /// <summary>
    /// These strings are the stored keys, so renaming one leaves values saved under the old name
    /// unread.
    /// </summary>
    public static string currentLevelpref = "Selected Level", unlockLevelsPref = "Levels Unlocked";
    public static string challenge_currentLevelPref = "Selected Challenge", unlockLevel_challengPrefs = "Challenges Unlocked";
    /// <summary>
    /// EnemyHit and FinishLineScript treat the int stored here as 0 or any other value.
    /// </summary>
    public static string ModePref = "Mode";
    public static string Deficulti = "Deficulti_Level";
    public static string Season = "Season_Level";
    public static string challengeModePref = "show_challange_mode";
    public static string VehicleModePref = "VehicleMode";
    public static string Going_MainMenuPrefs = "Coming_From_GP";
    public static string removeAdsPrefs="Ads Unlocked";
    public static string hashCodeKey="HashCodeKey";
    public static int screenNo;
    public static bool isModeScreen;
    public static bool isHomeScreen;
    public static int area;

    public static int vehicle_no;
    public static int bike_no;
    public static int plane_no;
    public static int truck_no;


    public static int Red_carTexture_no;
    public static int Grey_carTexture_no;
    public static int Bike_Texture_no;
    public static int Plane_Texture_no;
    public static int Truck_Texture_no;

    public static bool isFreeMod;
}
