/*
 * Builds each scene in code: All maps the names that the load command accepts to builders that
 * create the objects, add the game's scripts and wire their public fields. Through the host's
 * engine, a script on an active object wakes (Awake, then OnEnable) the moment AddComponent adds
 * it, while Start waits for the next frame. A field set after AddComponent is therefore in place
 * by Start but not by Awake. An object made inactive keeps its scripts asleep until something
 * activates it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files would hold: each scene's objects, built in code with the game's
/// scripts on them and linked the way the scripts look them up.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These keys are the only names load accepts; each builder runs after the old scene is
    /// cleared.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["Main_Menu"] = MainMenu,
        ["Gameplay"] = Gameplay,
        ["Ads_Demo"] = () => Obj("Ads").AddComponent<GoogleMobileAdsDemoScript>(),
    };

    /// <summary>
    /// A null parent leaves the object at the root; deactivating it here, before any component is
    /// added, is what keeps its later scripts from waking.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Sets the world position after parenting, on the ground plane: Point(name, level, 5, 0) sits
    /// at (5, 0, 0).
    /// </summary>
    static Transform Point(string name, GameObject parent, float x, float z)
    {
        Transform point = Obj(name, parent).transform;
        point.position = new Vector3(x, 0, z);
        return point;
    }

    static void MainMenu()
    {
        GameObject sound = Obj("SoundManager");
        foreach (string child in new[] { "Music", "Spare", "Effects", "Results", "Rain" })
        {
            Obj(child, sound).AddComponent<AudioSource>();
        }
        // Added after its children: a second copy destroys itself, children and all, in Awake.
        SoundManager_Script manager = sound.AddComponent<SoundManager_Script>();
        // Gives every AudioClip field of the manager a clip named after that field, so a played
        // sound shows which field it came from.
        foreach (FieldInfo clip in typeof(SoundManager_Script).GetFields())
        {
            if (clip.FieldType == typeof(AudioClip)) clip.SetValue(manager, new AudioClip { name = clip.Name });
        }
        GameObject menus = Obj("Menus");
        Menus_Script_Handler handler = menus.AddComponent<Menus_Script_Handler>();
        handler.volumeSilder_ref = Obj("VolumeSlider", menus).AddComponent<Slider>();
        handler.musicSilder_ref = Obj("MusicSlider", menus).AddComponent<Slider>();
    }

    /// <summary>A racer's root holds its Rigidbody and DistanceCovered; its collider sits two levels below.</summary>
    static GameObject Racer(string name, string tag, bool active)
    {
        GameObject root = Obj(name, null, active);
        root.AddComponent<Rigidbody>().mass = 1500;
        root.AddComponent<DistanceCovered>();
        GameObject collider = Obj(name + "Collider", Obj(name + "Body", root));
        // The tag goes on the collider's object, not the root, so the object that a trigger or
        // collision reports carries Player or Enemy.
        collider.tag = tag;
        collider.AddComponent<Collider>();
        return root;
    }

    static GameObject Vehicle(string name)
    {
        // Each vehicle starts inactive and tagged Player, so its scripts sleep until one is
        // activated.
        GameObject vehicle = Racer(name, "Player", false);
        vehicle.AddComponent<RCC_CarControllerV3>();
        return vehicle;
    }

    static void Gameplay()
    {
        GameObject hub = Obj("Gameplay");
        Gameplay_Script_Handler gsh = hub.AddComponent<Gameplay_Script_Handler>();
        // Panels start hidden; the handler's dialogue methods activate them.
        gsh.objectivePanel = Obj("ObjectivePanel", hub, false);
        gsh.objectiveText = gsh.objectivePanel.AddComponent<Text>();
        gsh.levelCompletePanel = Obj("CompletePanel", hub, false);
        gsh.rankText = gsh.levelCompletePanel.AddComponent<Text>();
        gsh.levelFailPanel = Obj("FailPanel", hub, false);
        gsh.RewardedVideoDialogue_timeover = Obj("VideoPanel", hub, false);
        gsh.player_DistanceFiller = Obj("PlayerBar", hub).AddComponent<Image>();
        gsh.enemy_DistanceFiller = Obj("EnemyBar", hub).AddComponent<Image>();

        // The rig holds RCC_Camera and stays inactive; gsh gets the Camera two levels down, while
        // the level view, finish line and stunt script get the rig itself.
        GameObject rig = Obj("Rig", null, false);
        rig.AddComponent<RCC_Camera>();
        gsh.rccCamera = Obj("Camera", Obj("Pivot", rig));
        gsh.rccCamera.AddComponent<Camera>();

        GameObject truck = Vehicle("Truck"), tank = Vehicle("Tank");
        // Added after Body, so Body stays child 0, the one Commands.Racer follows.
        GameObject truckBed = Obj("TruckBed", truck);
        truckBed.AddComponent<Animator>();
        truckBed.AddComponent<TruckAnimationHandler>();
        tank.AddComponent<TankBeltHandler>().tankBeltMaterial = new Material { name = "Belt" };
        // Only the first tank carries a TankBeltHandler; Tank2 has just the controller.
        gsh.VehicleNo = new[] { truck, tank, Vehicle("Tank2") };
        // The rival is active from the start and placed on the SpawnEnemy point.
        Racer("Enemy", "Enemy", true).transform.position = new Vector3(5, 0, 0);

        GameObject level = Obj("Level");
        LevelViewModel_Handler levelView = gsh.levelViewModel = level.AddComponent<LevelViewModel_Handler>();
        levelView.objectiveText = "Reach the parking area before the rival";
        levelView.rccCam = rig;
        // Spawn points lie 100 apart along z.
        levelView.spawnPos = Point("Spawn1", level, 0, 0);
        levelView.spawnPos2 = Point("Spawn2", level, 0, 100);
        levelView.spawnPos3 = Point("Spawn3", level, 0, 200);
        levelView.spawnPos4 = Point("Spawn4", level, 0, 300);
        levelView.spawnPos_opponent = Point("SpawnEnemy", level, 5, 0);
        levelView.parking1 = Obj("Parking1", level, false);
        levelView.parking2 = Obj("Parking2", level, false);
        levelView.parking3 = Obj("Parking3", level, false);
        levelView.parking4 = Obj("Parking4", level, false);
        levelView.dummyTruck = Obj("DummyTruck", level, false);
        levelView.dummyTank_1 = Obj("DummyTank1", level, false);
        levelView.dummyTank_2 = Obj("DummyTank2", level, false);
        levelView.dummyRussianTank_1 = Obj("DummyRussianTank1", level, false);
        levelView.dummyRussianTank_2 = Obj("DummyRussianTank2", level, false);

        Transform playerIcon = Obj("PlayerIcon", hub).transform, enemyIcon = Obj("EnemyIcon", hub).transform;
        playerIcon.localPosition = new Vector3(-138, 11, 0);
        enemyIcon.localPosition = new Vector3(-138, -11, 0);
        // Three checkpoints at 0.25, 0.5 and 0.75 share the two icons, which sit 22 apart on the
        // hub.
        for (int i = 1; i <= 3; i++)
        {
            DistanceCalculate checkpoint = Obj("CP" + i).AddComponent<DistanceCalculate>();
            checkpoint.percentage_complete = i / 4f;
            checkpoint.playericon = playerIcon;
            checkpoint.enemyicon = enemyIcon;
        }
        Obj("Finish").AddComponent<FinishLineScript>().rcccamera = rig;

        GameObject target = Obj("Target");
        EnemyHit enemyHit = target.AddComponent<EnemyHit>();
        enemyHit.enemy_damageRate = 0.25f;
        enemyHit.health = Obj("Health", target);

        GameObject loader = Obj("Loader");
        loader.AddComponent<Animator>();
        // A second TruckAnimationHandler, with fillBottom set, apart from the one on the truck's
        // bed.
        loader.AddComponent<TruckAnimationHandler>().fillBottom = true;
        Obj("Stunt").AddComponent<StuntMassHandler>().CarCamera = rig;
        Obj("Turn").AddComponent<TurnCameras>();

        GameObject timerObject = Obj("Timer");
        TimeScript timer = timerObject.AddComponent<TimeScript>();
        timer.TimerText = timerObject.AddComponent<Text>();
        timer.TimerVal = 120;
        timer.mm_ss = true;

        GameObject rider = Obj("Rider");
        // The script is added, and so wakes, before the Animator is created and assigned; CharAnim
        // is set by Start.
        rider.AddComponent<CharacterControllerBikeScript>().CharAnim = rider.AddComponent<Animator>();
    }
}
