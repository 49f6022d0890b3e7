/*
 * Drives the game end to end from xUnit by sending text commands (load, wait, set, send, enter,
 * leave, hit, click) through Commands.Run and then reading scene objects found by name through
 * Host.Find. The constructor resets the saved prefs and both time settings, then opens the main
 * menu, so each test starts from the same state. Race is the usual entry point: it picks the level
 * and mode, loads Gameplay, and waits. Timings in the tests bracket a scripted delay with one wait
 * just before it and one just after it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the scripts' singletons are global, as in one Unity run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in the main menu, as the game does, and drives the scenes that the example
/// builds with the example's own commands.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Clearing saved prefs keeps volumes stored by one test from reaching the next, and the
        // time resets undo the slow motion that the finish and stunt tests leave behind.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        Run("load Main_Menu", "wait 0.1");
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // A reply beginning "no ", "unknown" or "could not" fails the test at the command that
            // caused it, and a null reply counts as success; the commands run strictly in the
            // order given.
            Assert.DoesNotMatch("^(no |unknown|could not)", Commands.Run(command) ?? "");
        }
    }

    static T Find<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    static bool Active(string name)
    {
        return Host.Find(name).activeSelf;
    }

    /// <summary>
    /// The beforeFirstFrame commands run after Gameplay loads but before any wait, so the values
    /// they set are in place before the scene first advances.
    /// </summary>
    static void Race(int level, int mode = 0, params string[] beforeFirstFrame)
    {
        Run("level " + level, "mode " + mode, "load Gameplay");
        Run(beforeFirstFrame);
        Run("wait 0.1");
    }

    [Fact]
    public void SelectedLevelPlacesItsVehicleAtTheSpawnPointForTheCamera()
    {
        // Level 2 selects the tank, which is recorded as vehicle number 1 and starts at Spawn1's z
        // position.
        Race(2);
        GameObject tank = Host.Find("Tank");
        Assert.True(tank.activeSelf);
        Assert.Same(tank, Gameplay_Script_Handler.gsh.Player);
        Assert.Equal(1, GameConstant.vehicle_no);
        Assert.Equal(Host.Find("Spawn1").transform.position.z, tank.transform.position.z);
        Assert.True(Active("Parking1") && Active("DummyTruck") && Active("Rig"));
        Assert.Same(tank, Find<RCC_Camera>("Rig").playerCar);
        Assert.False(tank.GetComponent<RCC_CarControllerV3>().useDamage);
        Assert.Equal(200f, Find<Camera>("Camera").farClipPlane);
    }

    /// <summary>
    /// Level 0 activates none of the three vehicles and no Parking1, while levels 3 and 5 activate
    /// exactly one.
    /// </summary>
    [Theory]
    [InlineData(0, null)]
    [InlineData(3, "Truck")]
    [InlineData(5, "Tank2")]
    public void EachLevelTakesItsOwnVehicleAndNoneForLevelZero(int level, string vehicle)
    {
        Race(level);
        foreach (string name in new[] { "Truck", "Tank", "Tank2" })
        {
            Assert.Equal(name == vehicle, Active(name));
        }
        Assert.Equal(vehicle != null, Active("Parking1"));
    }

    [Fact]
    public void TheLastStageFlagSetDecidesTheSpawnAndParking()
    {
        // The fourth flag is set before the first frame, and with it level 10 spawns the truck at
        // z 300 and switches on a different set of parking spots and dummies.
        Race(10, 0, "set Level LevelViewModel_Handler.fourth true");
        Assert.Equal(300f, Host.Find("Truck").transform.position.z);
        Assert.True(Active("Parking1") && Active("Parking4") && Active("DummyTank2") && Active("DummyRussianTank1"));
        Assert.False(Active("DummyTruck") || Active("DummyTank1"));
    }

    [Fact]
    public void ObjectivesShowAtOnceWithoutACutSceneAndFourSecondsInWithOne()
    {
        Race(1);
        Assert.True(Active("ObjectivePanel"));
        Assert.Equal(Find<LevelViewModel_Handler>("Level").objectiveText, Find<Text>("ObjectivePanel").text);

        // Racing again reloads Gameplay; the 3.8 s and 0.2 s waits bracket a four-second delay
        // before the objectives appear when a cut scene is present.
        Race(1, 0, "set Level LevelViewModel_Handler.containsCutScene true");
        Run("wait 3.8");
        Assert.False(Active("ObjectivePanel"));
        Run("wait 0.2");
        Assert.True(Active("ObjectivePanel"));
    }

    [Fact]
    public void ACheckpointGivesEachRacerItsFractionBarAndIcon()
    {
        Race(1);
        // Reaching CP2 gives the player 0.5 and reaching CP1 gives the enemy 0.25; each value
        // appears both in the racer's distance field and in its bar's fill amount.
        Run("enter CP2 player", "enter CP1 enemy");
        Assert.Equal(0.5f, Find<DistanceCovered>("Truck").Player_distance);
        Assert.Equal(0.5f, Find<Image>("PlayerBar").fillAmount);
        Assert.Equal(new Vector3(7, 11, 0), Host.Find("PlayerIcon").transform.localPosition);
        Assert.Equal(0.25f, Find<DistanceCovered>("Enemy").Enemy_distance);
        Assert.Equal(0.25f, Find<Image>("EnemyBar").fillAmount);
        Assert.Equal(new Vector3(-65.5f, -11, 0), Host.Find("EnemyIcon").transform.localPosition);
    }

    [Fact]
    public void PlayerHitsLowerTheTargetsHealthAndItsEndCompletesTheLevel()
    {
        Race(1);
        // One hit lowers the health bar's z scale from 1 to 0.75, so the fourth hit brings it to
        // zero and the complete panel appears between 1.9 s and 2.1 s later.
        Run("hit Target");
        Assert.Equal(0.75f, Host.Find("Health").transform.localScale.z);
        Run("hit Target", "hit Target", "hit Target", "wait 1.9");
        Assert.False(Active("CompletePanel"));
        Run("wait 0.2");
        Assert.True(Active("CompletePanel"));
        AudioSource results = Find<AudioSource>("Results");
        Assert.True(results.isPlaying);
        Assert.Equal("levelComplete", results.clip.name);
    }

    [Fact]
    public void HitsOutsideModeZeroLeaveTheTargetWhole()
    {
        // Mode 1 leaves the health scale at 1 after a hit.
        Race(1, 1);
        Run("hit Target");
        Assert.Equal(1f, Host.Find("Health").transform.localScale.z);
    }

    [Fact]
    public void CrossingTheFinishFirstCompletesTheLevelAfterSlowMotion()
    {
        Race(1);
        // Crossing the finish takes control from the truck and switches the camera to cinematic
        // mode at once.
        Run("enter Finish player");
        Assert.False(Find<RCC_CarControllerV3>("Truck").canControl);
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, Find<RCC_Camera>("Rig").cameraMode);
        Run("wait 0.2");
        // Slow motion halves both timeScale and fixedDeltaTime together, from 1 and 0.02 to 0.5
        // and 0.01.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.01f, Time.fixedDeltaTime);
        Run("wait 1.4");
        Assert.True(Find<Rigidbody>("Truck").isKinematic);
        Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        // The waits add up to 8.4 s before the panel is still hidden and 8.6 s once it shows,
        // which is the same 8.6 s used by the mode 1 test.
        Run("wait 5.8");
        Assert.False(Active("CompletePanel"));
        Run("wait 0.2");
        Assert.True(Active("CompletePanel"));
    }

    [Fact]
    public void ThePlayerBehindTheEnemyFailsInModeZero()
    {
        Race(1);
        // The enemy finishes first, so in mode 0 both fail flags are set and the fail panel is
        // showing within 1.1 s, while the enemy only turns kinematic 0.2 s after that.
        Run("enter Finish enemy", "enter Finish player", "wait 1.1");
        Assert.True(Gameplay_Script_Handler.gsh.beat_player && Gameplay_Script_Handler.gsh.secondposToFail);
        Assert.True(Active("FailPanel"));
        Assert.Equal("levelFail", Find<AudioSource>("Results").clip.name);
        Assert.False(Find<Rigidbody>("Enemy").isKinematic);
        Run("wait 0.2");
        Assert.True(Find<Rigidbody>("Enemy").isKinematic);
    }

    [Fact]
    public void OtherModesCompleteWithThePlaceAndANewRaceRecordsItAgain()
    {
        Race(1, 1);
        // In mode 1 the complete panel shows the finishing place instead of a failure: second
        // place here.
        Run("enter Finish enemy", "enter Finish player", "wait 8.6");
        Assert.True(Active("CompletePanel"));
        Assert.Equal("2nd", Find<Text>("CompletePanel").text);

        // The second race runs in the same test without the constructor's reset, and finishing
        // ahead of the enemy now shows "1st".
        Race(1, 1);
        Run("enter Finish player", "enter Finish enemy", "wait 8.6");
        Assert.Equal("1st", Find<Text>("CompletePanel").text);
    }

    [Fact]
    public void TheTimerCountsDownTurnsRedAndAtZeroOffersTheVideo()
    {
        // Starting at 21, the display reads 00:20 after 1 s and is not red yet; it has turned red
        // by 00:19.
        Race(1, 0, "set Timer TimeScript.TimerVal 21");
        Run("wait 1");
        Text text = Find<Text>("Timer");
        Assert.Equal("00:20", text.text);
        Assert.NotEqual(Color.red, text.color);
        Run("wait 1");
        Assert.Equal("00:19", text.text);
        Assert.Equal(Color.red, text.color);
        // By 21.5 s in total the timer has run out, and because no rewarded video has been used
        // yet, time over stops the truck and offers the video panel instead of the fail panel.
        Run("wait 19.5");
        Assert.True(Gameplay_Script_Handler.gsh.timeoverToFail);
        Assert.True(Active("VideoPanel"));
        Assert.False(Active("FailPanel"));
        Assert.True(Find<Rigidbody>("Truck").isKinematic);
        Assert.False(Find<RCC_CarControllerV3>("Truck").canControl);
    }

    [Fact]
    public void TimeOverAfterTheVideoFailsTheLevel()
    {
        // With the rewarded-video flag already set before the first frame, running out of time
        // goes straight to the fail panel.
        Race(1, 0, "set Timer TimeScript.TimerVal 1", "set Gameplay Gameplay_Script_Handler.isRewardedVideo_timeover true");
        Run("wait 1.5");
        Assert.True(Active("FailPanel"));
        Assert.False(Active("VideoPanel"));
    }

    [Fact]
    public void TheStuntZoneSlowsAndClosesInUntilThePlayerLeaves()
    {
        Race(1);
        RCC_Camera camera = Find<RCC_Camera>("Rig");
        Run("enter Stunt player");
        // Comparing tuples checks all four values at once: inside the zone the mass drops from
        // 1500 to 800, the camera distance and height are halved, and timeScale is 0.4.
        Assert.Equal((800f, 1.6f, 0.7f, 0.4f), (Find<Rigidbody>("Truck").mass, camera.TPSDistance, camera.TPSHeight, Time.timeScale));
        Run("leave Stunt player");
        Assert.Equal((1500f, 3.2f, 1.4f, 1f), (Find<Rigidbody>("Truck").mass, camera.TPSDistance, camera.TPSHeight, Time.timeScale));
    }

    [Fact]
    public void TheTurnZoneMovesTheCameraUntilThePlayerLeaves()
    {
        Race(1);
        RCC_Camera camera = Find<RCC_Camera>("Rig");
        Run("enter Turn player");
        // The turn zone sets distance 3 and height 2, and leaving it restores 3.2 and 1.4.
        Assert.Equal((3f, 2f), (camera.TPSDistance, camera.TPSHeight));
        Run("leave Turn player");
        Assert.Equal((3.2f, 1.4f), (camera.TPSDistance, camera.TPSHeight));
    }

    [Fact]
    public void TheTankBeltFollowsTheTanksSpeed()
    {
        Race(2);
        // At speed 12 the belt offset reaches 1.2 after 0.1 s; at speed 0.3 the offset stays at
        // 1.2 to three decimals after one more 0.02 s step.
        Run("set Tank RCC_CarControllerV3.speed 12", "wait 0.1");
        Material belt = Find<TankBeltHandler>("Tank").tankBeltMaterial;
        Assert.Equal(1.2f, belt.mainTextureOffset.x, 3);
        Run("set Tank RCC_CarControllerV3.speed 0.3", "wait 0.02");
        Assert.Equal(1.2f, belt.mainTextureOffset.x, 3);
    }

    [Fact]
    public void TheTrucksLoadFollowsTheLevelAndTheLoaderFillsIt()
    {
        // Levels 3, 8 and 10 set the truck bed's topPos, midPos and bottomPos flags respectively.
        Race(3);
        Assert.True(Find<Animator>("TruckBed").GetBool("topPos"));
        Race(8);
        Assert.True(Find<Animator>("TruckBed").GetBool("midPos"));
        Race(10);
        Assert.True(Find<Animator>("TruckBed").GetBool("bottomPos"));

        Animator loader = Find<Animator>("Loader");
        // The loader ignores the enemy; the player starts FillTop, which gives way to FillMid by 2
        // s and to FillBottom by 7.5 s.
        Run("enter Loader enemy");
        Assert.False(loader.GetBool("FillTop"));
        Run("enter Loader player");
        Assert.True(loader.GetBool("FillTop"));
        Run("wait 2");
        Assert.True(loader.GetBool("FillMid") && !loader.GetBool("FillTop"));
        Run("wait 5.5");
        Assert.True(loader.GetBool("FillBottom") && !loader.GetBool("FillMid"));
    }

    [Fact]
    public void TheRidersInputReachesTheAnimatorOnTheNextFrame()
    {
        Race(1);
        Animator animator = Find<Animator>("Rider");
        // Sent values are not in the animator until a 0.02 s step has run.
        Run("send Rider setForward true", "send Rider setCrashed true");
        Assert.False(animator.GetBool("Run"));
        Run("wait 0.02");
        Assert.True(animator.GetBool("Run") && animator.GetBool("crashed"));
        Run("send Rider setForward false", "wait 0.02");
        Assert.False(animator.GetBool("Run"));
    }

    [Fact]
    public void TheMenusVolumesAreSavedAndComeBackAndEachSoundHasItsSource()
    {
        // Each slider's value is sent on with its handler, and the master volume goes straight to
        // AudioListener.volume.
        Run("set VolumeSlider Slider.value 0.6", "send SoundManager changeVolume");
        Run("set MusicSlider Slider.value 0.3", "send SoundManager changeMusic_Vol");
        Assert.Equal(0.6f, AudioListener.volume);
        // Leaving for Gameplay and loading the menu again shows that both slider values were saved
        // and restored.
        Run("load Gameplay", "wait 0.1", "load Main_Menu", "wait 0.1");
        Assert.Equal(0.6f, Find<Slider>("VolumeSlider").value);
        Assert.Equal(0.3f, Find<Slider>("MusicSlider").value);

        Run("send SoundManager playMusic_Sound mmSound", "send SoundManager playRainMusic_Sound");
        Assert.Equal("mmSound", Find<AudioSource>("Music").clip.name);
        Assert.True(Find<AudioSource>("Rain").isPlaying);
        Run("send SoundManager playHitSound");
        Assert.Equal("hitSound", Find<AudioSource>("Effects").clip.name);
        Assert.True(Find<AudioSource>("Effects").isPlaying);
    }

    [Fact]
    public void TheAdsPanelsButtonsReachThePlugInAndARewardCallsItBack()
    {
        // Console output is captured to catch the reward callback's message, and the finally block
        // restores it even if a command assertion throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run("load Ads_Demo", "wait 0.02", "click 800 50", "wait 0.02", "click 800 100", "wait 0.02");
            Run("click 200 260", "wait 0.02", "click 200 320", "wait 0.02");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Complete Reward", output.ToString());
        // The plug-in records each ad unit's state by its id, and both the rewarded unit and the
        // rectangle unit have to end up "shown".
        Assert.Equal("shown", AdsPlugin.Instance.ads[MediationSettings.rewardedAdUnitId]);
        Assert.Equal("shown", AdsPlugin.Instance.ads[MediationSettings.rectangleAdUnitId]);
    }
}
