/*
 * Drives the game through Program's commands and checks HUD texts, which objects show,
 * PlayerPrefs, Time.timeScale and the lines printed for sounds, ads and opened addresses. Each
 * test starts from Program.Load, which rebuilds the scene. Frame counts stand for time: 60 frames
 * are one second at time scale 1. Tests that expect the run to end check Program.Run's result
 * directly.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share statics (time scale, PlayerPrefs, the scene), so the tests run one at a time,
// each on a scene that the example loads afresh.
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so every test starts with no saved values and
        // with output of its own, which Count reads.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    private static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    private static string Text(string name) => Program.Find(name).GetComponent<Text>().text;
    private static bool Shown(string name) => Program.Find(name).activeInHierarchy;

    /// <summary>
    /// Counts non-overlapping occurrences: "ad: a" and "ad: b" on two lines split on "ad:" into
    /// three pieces, giving 2.
    /// </summary>
    private int Count(string printed) => output.ToString().Split(printed).Length - 1;

    [Fact]
    public void LevelStartShowsTheSavedLevelsObjectiveAndRewardWithTimeFrozen()
    {
        Program.Load("Selected_level=4");
        // 120 frames pass, yet the dialog stays open and time stays nearly frozen until it is
        // closed.
        Run("frames 120");
        Assert.True(Shown("Objectivedialog"));
        Assert.Equal(Constant.PickObjective4, Text("Objective"));
        Assert.Equal(Constant.level4Reward.ToString(), Text("winReward"));
        Assert.Equal(Constant.timeLevel4 + "s", Text("timeLeft"));
        Assert.True(Time.timeScale < 0.001f);

        PlayerPrefs.DeleteAll();
        // Load runs no frame, so only Awake has run; even so, with Selected_level gone the
        // objective already reads level 1's.
        Program.Load();
        Assert.Equal(Constant.PickObjective1, Text("Objective"));
    }

    [Fact]
    public void CountdownTicksEverySixtyFramesStandsStillWhilePausedAndFailsAtZero()
    {
        Program.Load("Selected_level=1");
        // After 61 frames of play one second of level 1's 60 has passed.
        Run("click CloseObjectiveDialog", "frames 61");
        Assert.Equal("0:59", Text("Timer"));
        Assert.Equal("59s", Text("timeLeft"));

        // One more second passes in the 60 frames before the pause dialog shows, and none in the
        // 600 while it shows, so 58.
        Run("click OnPausePressed", "frames 60", "frames 600");
        Assert.Equal("58s", Text("timeLeft"));

        // Frames played so far: 61 + 60 + 3478 = 3599, one short of the 3600 that make 60 seconds.
        Run("click OnResumePressed", "frames 3478");
        Assert.Equal("1s", Text("timeLeft"));
        Run("frames 1");
        Assert.Equal("0s", Text("timeLeft"));
        // At 0s the fail waits 60 more frames: nothing after 59, LevelFail on the 60th.
        Run("frames 59");
        Assert.False(Shown("LevelFail"));
        Run("frames 1");
        Assert.True(Shown("LevelFail"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, Count("ad:"));
    }

    [Fact]
    public void PauseShowsAfterASecondWithAnAdFirstAndResumeRestoresTime()
    {
        Program.Load();
        Run("click CloseObjectiveDialog", "click OnPausePressed");
        // The ad prints at the click; the dialog follows 60 frames later.
        Assert.Equal(1, Count("ad:"));
        Run("frames 59");
        Assert.False(Shown("PauseDialog"));
        Run("frames 1");
        Assert.True(Shown("PauseDialog"));
        Assert.False(Shown("playercanvas"));
        Assert.True(Time.timeScale < 0.001f);

        Run("click OnResumePressed");
        Assert.False(Shown("PauseDialog"));
        Assert.True(Shown("playercanvas"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheSameLevelAndHomeLeavesForTheMainMenu()
    {
        Program.Load("Selected_level=3");
        Run("click CloseObjectiveDialog", "click OnRestartPressed");
        // The reload happens inside the same Run call, and level 3 stays selected because
        // PlayerPrefs survive Load.
        Assert.True(Shown("Objectivedialog"));
        Assert.Equal(Constant.PickObjective3, Text("Objective"));

        Assert.False(Program.Run("click OnHomePressed"));
        Assert.Equal("MainMenu", PlayerLoop.scene);
        Assert.Equal(Constant.HomeScreen, Constant.CurrentScene);
    }

    [Fact]
    public void LevelCompleteGivesThreeHundredCoinsThenTheTotalRewardAndUnlocksOnlyFromTheHighestLevel()
    {
        Program.Load("Selected_level=2", "unlockLevel=2", "Coins=1000");
        // The car sits 50 m out through 60 frames (one second) of play, and coinsPlus adds the one
        // coin counted in the total.
        Run("click CloseObjectiveDialog", "frames 1", "move 50 0 0", "frames 59", "click coinsPlus", "click ShowLevelCompleteDialog");
        // The 300 coins are saved at the click, 30 frames before the dialog shows.
        Assert.Equal(1300, PlayerPrefs.GetInt("Coins"));
        Run("frames 29");
        Assert.False(Shown("LevelComplete"));
        Run("frames 1");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(0f, Time.timeScale);
        // 50 m x 0.2, 69 s left x 3, 1 coin x 5, and level 2's reward
        int total = 10 + 207 + 5 + Constant.level2Reward;
        // 10 + 207 + 5 + 150 = 372, also added to the saved coins: 1300 + 372 = 1672.
        Assert.Equal(total.ToString(), Text("totalCoins"));
        Assert.Equal(1300 + total, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));

        // No DeleteAll here, so unlockLevel 3 carries over, and completing level 1 leaves it at 3.
        Program.Load("Selected_level=1");
        Run("click CloseObjectiveDialog", "click ShowLevelCompleteDialog", "frames 30");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void RateUsIsOfferedAfterLevelThreeUntilEitherButtonAnswersIt()
    {
        foreach (string answer in new[] { "RateUs", "RateUsLater" })
        {
            PlayerPrefs.DeleteAll();
            Program.Load("Selected_level=3");
            Run("click CloseObjectiveDialog", "click ShowLevelCompleteDialog", "frames 30");
            Assert.True(Shown("rateUs"));
            Run("click " + answer);
            Assert.False(Shown("rateUs"));
            // Once answered, the offer doesn't come back on the next completion of level 3.
            Run("click OnRestartPressed", "click CloseObjectiveDialog", "click ShowLevelCompleteDialog", "frames 30");
            Assert.True(Shown("LevelComplete"));
            Assert.False(Shown("rateUs"));
        }
        // RateUs plays clip 0 and then opens the store address. RateUsLater opens nothing, so
        // "open:" appears once across both passes.
        Assert.Equal(1, Count("sound: clip 0" + Environment.NewLine + "open: market://details?id=" + Constant.Package_Name));
        Assert.Equal(1, Count("open:"));

        PlayerPrefs.DeleteAll();
        Program.Load("Selected_level=2");
        Run("click CloseObjectiveDialog", "click ShowLevelCompleteDialog", "frames 30");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("rateUs"));
    }

    [Fact]
    public void NextLoadsTheFollowingLevelButStaysAtTen()
    {
        Program.Load("Selected_level=4");
        Run("click OnNextPressed");
        Assert.Equal(5, PlayerPrefs.GetInt("Selected_level"));
        Assert.Equal(Constant.PickObjective5, Text("Objective"));

        Program.Load("Selected_level=10");
        // Level 10 is the last, so Next reloads level 10.
        Run("click OnNextPressed");
        Assert.Equal(10, PlayerPrefs.GetInt("Selected_level"));
        Assert.Equal(Constant.PickObjective10, Text("Objective"));
    }

    [Theory]
    [InlineData("enter Rock Car", true)]
    [InlineData("enter Wall Car", false)]
    public void RockAndWallFailTheLevelASecondLater(string touch, bool kinematic)
    {
        Program.Load();
        // A touch by Player instead of Car brings no fail within 60 frames.
        Run("click CloseObjectiveDialog", "frames 1", touch.Replace("Car", "Player"), "frames 60");
        Assert.False(Shown("LevelFail"));
        Run(touch, "frames 59");
        // Only the rock makes the car kinematic; both fail 60 frames after the car's touch, not
        // 59.
        Assert.Equal(kinematic, Program.Find("Car").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Shown("LevelFail"));
        Run("frames 1");
        Assert.True(Shown("LevelFail"));
    }

    [Fact]
    public void HittingAThingStopsTheCarIgnoresASecondHitAndFailsAtThreeSeconds()
    {
        Program.Load();
        // Player isn't tagged Things, so hitting it leaves the car non-kinematic.
        Run("click CloseObjectiveDialog", "frames 1", "hit Car Player");
        Assert.False(Program.Find("Car").GetComponent<Rigidbody>().isKinematic);
        Run("hit Car Box", "frames 60", "hit Car Box", "frames 119");
        Assert.True(Program.Find("Car").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Count("ad:"));
        // The ad comes 180 frames (three seconds) after the first hit on Box. The second hit, 60
        // frames later, never brings one at 240.
        Run("frames 1");
        Assert.Equal(1, Count("ad:"));
        Run("frames 60", "frames 600");
        Assert.True(Shown("LevelFail"));
        Assert.Equal(1, Count("ad:"));
    }

    [Fact]
    public void CheckpointsShowTheNextOnTheCarsFirstEntryOnly()
    {
        Program.Load();
        Run("frames 1");
        // One frame in, every checkpoint after the first is hidden, and NextPoint too; entries by
        // Player don't reveal them.
        Assert.False(Shown("Checkpoint2") || Shown("Checkpoint3") || Shown("Finish") || Shown("NextPoint"));
        Run("enter Checkpoint1 Player", "enter PointCheck Player");
        Assert.False(Shown("Checkpoint2") || Shown("NextPoint"));
        Run("enter Checkpoint1 Car", "enter PointCheck Car");
        Assert.True(Shown("Checkpoint2") && Shown("NextPoint"));

        // Hiding Checkpoint2 by hand shows that a second entry by the car doesn't reveal it again.
        Program.Find("Checkpoint2").SetActive(false);
        Run("enter Checkpoint1 Car");
        Assert.False(Shown("Checkpoint2"));
    }

    [Fact]
    public void BarrierOpensWhileThePlayerIsInsideButNotForTheCar()
    {
        Program.Load();
        Animator barrier = Program.Find("Barrier").GetComponent<Animator>();
        Run("frames 1", "enter Barrier Car", "stay Barrier Car");
        Assert.False(barrier.GetBool("isOpen"));
        Run("enter Barrier Player");
        Assert.True(barrier.GetBool("isOpen"));
        // The car leaving doesn't close it; the player leaving does, and a stay by the player
        // alone opens it again.
        Run("exit Barrier Car");
        Assert.True(barrier.GetBool("isOpen"));
        Run("exit Barrier Player");
        Assert.False(barrier.GetBool("isOpen"));
        Run("stay Barrier Player");
        Assert.True(barrier.GetBool("isOpen"));
    }

    [Fact]
    public void SteeringModesSetTheFlagsAndClosePauseCameraTogglesMusicFollowsSlider()
    {
        Program.Load();
        Run("click CloseObjectiveDialog");
        // Each mode sets both flags, so the static RCC_Settings, shared across tests, keeps
        // nothing from an earlier mode.
        foreach ((string mode, bool accelerometer, bool wheel) in new[] { ("tilt", true, false), ("SteeringCanvas", false, true), ("dpad", false, false) })
        {
            Run("click OnPausePressed", "frames 60", "click " + mode);
            Assert.Equal(accelerometer, RCC_Settings.instance.useAccelerometerForSteering);
            Assert.Equal(wheel, RCC_Settings.instance.useSteeringWheelForSteering);
            Assert.False(Shown("PauseDialog"));
            Assert.True(Shown("playercanvas"));
            Assert.Equal(1f, Time.timeScale);
        }

        Run("click changecamer");
        Assert.True(Shown("cam"));
        Run("click changecamer");
        Assert.False(Shown("cam"));

        // The slider's value reaches the music on the next frame.
        Run("volume 0.25", "frames 1");
        Assert.Equal(0.25f, Program.hud.myMusic.volume);
    }

    [Fact]
    public void StarsCoinsAndSpeedShowOnTheHud()
    {
        Program.Load();
        // Each setStarsText adds a star and plays clip 5; a speed of 57.8 shows as 57.
        Run("frames 1", "click setStarsText", "click setStarsText", "click coinsPlus", "click setCoinsText", "speed 57.8", "frames 1");
        Assert.Equal("2", Text("countText"));
        Assert.Equal(2, Count("sound: clip 5"));
        Assert.Equal("10", Text("showCountCoins"));
        Assert.Equal("57", Text("showTextSpeed"));
    }

    [Fact]
    public void DistanceIsPathLengthCoinSpinsAndCutSceneWaitsTenSecondsOfPlay()
    {
        Program.Load();
        Run("frames 600");
        // 600 frames with the objective dialog open don't count toward the cut scene's wait.
        Assert.False(Shown("RccCamera"));
        // 10 m out and 10 m back: the distance is the path driven, 20, not the final gap, 0.
        Run("click CloseObjectiveDialog", "move 10 0 0", "frames 1", "move 0 0 0", "frames 59");
        Assert.Equal(20, Program.Find("Car").GetComponent<distance>().myDistance);
        // 300 degrees over the first 60 frames of play.
        Assert.Equal(300, Program.Find("Coin").transform.eulerAngles.y, 0.01);
        Run("frames 539");
        Assert.False(Shown("RccCamera"));
        // 1 + 59 + 539 + 1 = 600 frames, ten seconds of play, before RccCamera shows.
        Run("frames 1");
        Assert.True(Shown("RccCamera"));
    }
}
