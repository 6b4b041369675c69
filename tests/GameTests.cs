/*
 * Plays the game end to end through text commands and checks its UI, saved PlayerPrefs and the
 * lines it prints to the console. The constructor points PlayerPrefs at a new temporary file,
 * captures console output and starts the menu, so each test begins on default saved values with an
 * empty log. Helpers send command sequences through Commands.Run, find objects by name or by a
 * slash-separated child path, and set GamePlayScript's test flags to end a level. Calling
 * Commands.Start again inside a test restarts the game but keeps PlayerPrefs and the log, so tests
 * can check what was saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game on a fresh PlayerPrefs file and plays it with the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything the game prints, across restarts within one test; assertions search it
    /// as text or count exact lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit builds a new instance for each test, so each test gets its own temporary prefs
        // file and values saved by one test never reach another.
        PlayerPrefs.path = Path.GetTempFileName();
        // Output is redirected before Commands.Start so the menu's startup lines (music, ad) are
        // captured, and the first test can check them without sending any command.
        System.Console.SetOut(output);
        Commands.Start();
    }

    string Output => output.ToString();

    /// <summary>
    /// Compares whole lines after trimming, so a trailing '\r' or indentation doesn't matter; for
    /// example "a\n [sound] x\n" counted for "[sound] x" gives 1. Used to prove an event fired
    /// exactly once.
    /// </summary>
    int Count(string line) => Output.Split('\n').Count(l => l.Trim() == line);

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Lines run in order, so a "wait" only advances time after the clicks before it.
            Commands.Run(line);
        }
    }

    static GameObject At(string path)
    {
        string[] names = path.Split('/');
        // The first segment must name a root object; each later segment is looked up one level
        // down with Transform.Find.
        Transform t = Engine.roots.First(go => go.name == names[0]).transform;
        foreach (string name in names.Skip(1))
        {
            t = t.Find(name);
        }
        // Reaches objects by their place in the hierarchy, which the tests use to read activeSelf
        // on children that Shown would not report.
        return t.gameObject;
    }

    static string TextOf(string path) => At(path).GetComponent<Text>().text;

    /// <summary>
    /// An object counts as shown only when GameObject.Find returns it.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Stops before "click OK", so the objective panel is still up and the countdown hasn't begun.
    /// </summary>
    static void PlayLevel(int level) => Run("click Play", "click Select", "click Level" + level);

    // The countdown takes 5 s, so the timer shows 28 when this returns.
    static void StartLevel() => Run("click Play", "click Select", "click Level1", "click OK", "wait 7");

    // The Inspector's test flags end the level at the next frame.
    static void CompleteLevel()
    {
        GamePlayScript._instance.levelcompleteTest = true;
        Run("wait 0.1");
    }

    static void FailLevel()
    {
        GamePlayScript._instance.levelfailTest = true;
        Run("wait 0.1");
    }

    [Fact]
    public void MenuStartPlaysMusicShowsAnAdTheCoinsAndTheSavedSoundState()
    {
        Assert.Contains("[music] mmSound at volume 1", Output);
        Assert.Contains("[ad] Unity Ads interstitial", Output);
        // On a fresh start the rotation shows Unity Ads and stores Ads as 1; restarting with Ads 1
        // shows AdMob, so the saved counter picks the network on each start.
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.Equal("1000", TextOf("Coins/Value"));
        Assert.True(Shown("SoundOn"));

        // These are written before the restart, so the menu reads 250 coins and the sound-off
        // state from prefs.
        PlayerPrefs.SetInt("COINS", 250);
        PlayerPrefs.SetInt("Sound", 0);
        Commands.Start();
        Assert.Contains("[ad] AdMob interstitial", Output);
        Assert.Equal("250", TextOf("Coins/Value"));
        Assert.True(Shown("SoundOff"));
        Assert.False(Shown("SoundOn"));
    }

    [Fact]
    public void SoundOffMutesMenuAndGameplayAndSoundOnRestoresIt()
    {
        Run("click SoundOn");
        Assert.True(Shown("SoundOff"));
        Assert.False(Shown("SoundOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Run("click Play", "click Select", "click Level1", "click OK");
        // With Sound at 0, both button clicks and gameplay music play at volume 0.
        Assert.Contains("[ui sound] buttonClick at volume 0", Output);
        Assert.Contains("[music] gpSound at volume 0", Output);

        // Restarting keeps Sound at 0, which is why SoundOff is the button on screen.
        Commands.Start();
        Run("click SoundOff");
        Assert.True(Shown("SoundOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // MoreApps is clicked only to trigger a button sound at the restored volume.
        Run("click MoreApps");
        Assert.Contains("[ui sound] buttonClick at volume 1", Output);
    }

    [Fact]
    public void MoreAppsRateUsAndPrivacyOpenTheirAddresses()
    {
        Run("click MoreApps", "click RateUs", "click Privacy");
        Assert.Contains("[open] " + GameConstants._MoreApps, Output);
        Assert.Contains("[open] " + GameConstants._RateUs, Output);
        Assert.Contains("[open] " + GameConstants._PrivacyPolicy, Output);
    }

    [Fact]
    public void ShowroomBrowsesCarsWithWrapAroundAndReopensOnTheLastCarShown()
    {
        Run("click Play");
        SmoothFollow follow = GameObject.Find("ShowroomCamera").GetComponent<SmoothFollow>();
        // Car1 is the default car and already owned, so Select is offered instead of Buy.
        Assert.Same(GameObject.Find("Car1").transform, follow.target);
        Assert.True(Shown("Select"));
        Assert.False(Shown("Buy"));

        Run("click Next");
        Assert.Same(GameObject.Find("Car2").transform, follow.target);
        Assert.Equal("500 $", TextOf("CarSelection/Price"));
        Assert.True(Shown("Buy"));
        Assert.False(Shown("Select"));

        // From Car2, two Prev clicks go Car2, Car1, Car4: going back from the first car wraps to
        // the last. Browsing saves SelectedCar even for a locked car.
        Run("click Prev", "click Prev");
        Assert.Same(GameObject.Find("Car4").transform, follow.target);
        Assert.Equal("3000 $", TextOf("CarSelection/Price"));
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedCar"));
        // Next from Car4 wraps to Car1 and saves 1.
        Run("click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));

        // After going back to Car4 and restarting, the showroom opens on Car4 again.
        Run("click Prev");
        Commands.Start();
        Run("click Play");
        Assert.Same(GameObject.Find("Car4").transform, GameObject.Find("ShowroomCamera").GetComponent<SmoothFollow>().target);
    }

    [Fact]
    public void BuyingSpendsCoinsAndUnlocksTheCarOnlyWhenThereAreEnough()
    {
        Run("click Play", "click Next", "click Buy");
        // 1000 starting coins minus the 500 price leaves 500, both saved and displayed.
        Assert.Equal(500, PlayerPrefs.GetInt("COINS"));
        Assert.Equal("500", TextOf("Coins/Value"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedCar2"));
        Assert.True(Shown("Bought"));
        Assert.True(Shown("Select"));
        // The Bought message is gone within 3 s.
        Run("wait 3");
        Assert.False(Shown("Bought"));

        // Car3 isn't bought with 500 coins left: coins and its unlock flag stay unchanged.
        Run("click Next", "click Buy");
        Assert.True(Shown("NotEnoughCoins"));
        Assert.Equal(500, PlayerPrefs.GetInt("COINS"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedCar3"));

        // SelectedCar is 3 after the last Next, so the restart opens on Car3 and Prev lands on the
        // bought Car2, which offers Select.
        Commands.Start();
        Run("click Play", "click Prev");
        Assert.True(Shown("Select"));
    }

    [Fact]
    public void SelectOpensLevelSelectionWithOnlyUnlockedLevelsAndBackReturns()
    {
        Run("click Play", "click Select");
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("MM"));
        // With default prefs only level 1 is unlocked, so the Level2 button can't be clicked.
        Assert.True(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Run("click Level2");
        Assert.Contains("can't click Level2", Output);

        Assert.False(Shown("MM_Stuff"));
        Run("click Back");
        Assert.True(Shown("MM"));
        Assert.True(Shown("MM_Stuff"));
        Assert.False(Shown("LevelSelection"));
    }

    [Fact]
    public void PlayingALevelSavesItAndLoadsGamePlay()
    {
        PlayLevel(1);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.True(Shown("GamePlay"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void EnemyCarsEnteringTheCrashZoneCrashAndEcar4SwitchesTheMenuCamera()
    {
        Run("enter Ecar1 CrashZone");
        Assert.False(At("MM_Stuff/Ecar1/Car").activeSelf);
        Assert.True(At("MM_Stuff/Ecar1/Crashed").activeSelf);
        GameObject menuCamera = GameObject.Find("MenuCamera");
        // After Ecar1 crashes the menu camera keeps following; only Ecar4 switches it to
        // AutoMoveAndRotate.
        Assert.True(menuCamera.GetComponent<SmoothFollow>().enabled);

        Run("enter Ecar4 CrashZone");
        Assert.True(At("MM_Stuff/Ecar4/Crashed").activeSelf);
        Assert.False(menuCamera.GetComponent<SmoothFollow>().enabled);
        Assert.True(menuCamera.GetComponent<AutoMoveAndRotate>().enabled);
    }

    [Fact]
    public void LevelStartPlacesTheChosenCarLoadsTheLevelAndTypesTheObjective()
    {
        // Car3 is both selected and marked unlocked before the level loads.
        PlayerPrefs.SetInt("SelectedCar", 3);
        PlayerPrefs.SetInt("UnlockedCar3", 1);
        PlayLevel(1);
        Assert.True(Shown("Level1"));
        Assert.False(Shown("Level0"));
        Assert.True(Shown("Car3"));
        Assert.False(Shown("Car1"));
        Assert.Equal(GameObject.Find("Spawn").transform.position, GameObject.Find("Car3").transform.position);
        Assert.Contains("[ad] AdMob banner", Output);
        Assert.False(Shown("GPButtons"));

        // Level 1 sets the target, starting money and a 30 s timer.
        Run("wait 1");
        Assert.Equal(1000, GameConstants.moneyRequired);
        Assert.Equal(500, GameConstants.totalMoneyEarned);
        Assert.Equal(30f, GameObject.Find("GamePlay").GetComponent<Timer>().time);
        string objective = "Lets start! Your first task is to crash the car with your car.";
        // The objective is typed out: after 1 s only its first 9 characters show, and after 6 more
        // the whole sentence.
        Assert.Equal(objective.Substring(0, 9), TextOf("Objective/Panel/Text"));
        Run("wait 6");
        Assert.Equal(objective, TextOf("Objective/Panel/Text"));
    }

    [Fact]
    public void OkCountsDownThenStartsTheTimerEnemyCarsAndCoinTally()
    {
        PlayLevel(1);
        Run("click OK");
        Assert.False(Shown("Objective"));
        Assert.Contains("[music] gpSound at volume 1", Output);
        Assert.Equal("On Your Mark!", TextOf("CountDown"));
        // Each countdown step lasts one second.
        foreach (string count in new[] { "3", "2", "1", "Start" })
        {
            Run("wait 1");
            Assert.Equal(count, TextOf("CountDown"));
        }
        Assert.False(Shown("Ecar1"));
        // The fifth second ends the countdown, which is the 5 s the StartLevel comment assumes.
        Run("wait 1");
        Assert.False(Shown("CountDown"));
        Assert.True(Shown("Pause"));
        Assert.True(Shown("Ecar1"));
        Assert.Equal("1000", TextOf("Coins"));
        Run("wait 1");
        // One second after the start the timer has gone from 30 to 29.
        Assert.Equal("29", TextOf("Timer"));
    }

    [Fact]
    public void CrashingIntoAnEnemyCarReportsThePayoutAndCompletesTheLevel()
    {
        StartLevel();
        Run("hit Car1 Ecar1 20");
        Assert.True(Shown("Explosion(Clone)"));
        Assert.True(Shown("CrashCamera"));
        Assert.False(Shown("RCC_Car Camera"));
        Rigidbody enemy = GameObject.Find("Ecar1").GetComponent<Rigidbody>();
        Assert.Equal(400, enemy.mass);
        // The hit pushes the enemy forward along +z.
        Assert.True(enemy.force.z > 0);

        Run("wait 2");
        Assert.True(At("Level1/EnemyCars/Ecar1/Damaged").activeSelf);
        Assert.False(At("Level1/EnemyCars/Ecar1/Car").activeSelf);
        Run("wait 3");
        Assert.False(Shown("Car1"));
        Assert.True(Shown("Car1Damaged"));
        // The timer still reads 28 five seconds after the hit, so it stops at the crash.
        Assert.Equal("28", TextOf("Timer"));

        Run("wait 14");
        Assert.True(Shown("CrashResults"));
        Assert.Equal("28", TextOf("CrashResults/TimeTaken/Value"));
        Assert.Equal("1", TextOf("CrashResults/CarsCrashed/Value"));
        Assert.Equal("20", TextOf("CrashResults/Collision/Value"));
        Assert.Equal("1000", TextOf("CrashResults/MoneyRequired/Value"));
        // At impact 20 with 28 s left the payout is 1060, and the saved coins become 1060, not
        // 1000 plus 1060.
        Assert.Equal("1060", TextOf("CrashResults/MoneyEarned/Value"));
        Assert.Equal(1060, PlayerPrefs.GetInt("COINS"));

        Run("wait 8");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal("1060", TextOf("Coins"));
        // Completing level 1 raises UnlockedLevels from 1 to 2, and the completion sound plays
        // once.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(1, Count("[sound] levelComplete at volume 1"));
    }

    [Theory]
    [InlineData("20.9", "1000", true)]
    [InlineData("19.9", "975", false)]
    public void PayoutTruncatesEachFactorAndPassesFromTheTargetOn(string impact, string earned, bool pass)
    {
        // "wait 10" leaves 5 s of play after the countdown, so the timer stops at 30 − 5 = 25.
        // Impact 20.9 earns exactly the 1000 required and passes; 19.9 earns 975 and fails.
        Run("click Play", "click Select", "click Level1", "click OK", "wait 10", "hit Car1 Ecar1 " + impact, "wait 25");
        Assert.Equal("25", TextOf("CrashResults/TimeTaken/Value"));
        Assert.Equal(earned, TextOf("CrashResults/MoneyEarned/Value"));
        Assert.Equal(pass ? Color.green : Color.red, At("CrashResults/MoneyEarned/Value").GetComponent<Text>().color);
        Assert.Equal(pass, Shown("LevelComplete"));
        Assert.Equal(!pass, Shown("LevelFailed"));
        // Saved coins read 1000 in both cases.
        Assert.Equal(1000, PlayerPrefs.GetInt("COINS", GameConstants._TotalCoins));
    }

    [Fact]
    public void HittingTheGroundReportsWithImpactOneAfterAShortDelay()
    {
        StartLevel();
        // A ground hit swaps the car for its damaged model after a delay: still there at 0.2 s,
        // replaced by 0.4 s.
        Run("hit Car1 Plane 5", "wait 0.2");
        Assert.True(Shown("Car1"));
        Run("wait 0.2");
        Assert.False(Shown("Car1"));
        Assert.True(Shown("Car1Damaged"));
        Assert.False(Shown("GPButtons"));

        // The ground counts as impact 1 with no cars crashed, and earnings stay at the level's
        // starting 500, below the 1000 target, so the level fails.
        Run("wait 13");
        Assert.Equal("1", TextOf("CrashResults/Collision/Value"));
        Assert.Equal("0", TextOf("CrashResults/CarsCrashed/Value"));
        Assert.Equal("500", TextOf("CrashResults/MoneyEarned/Value"));
        Run("wait 2");
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevelOnce()
    {
        StartLevel();
        // StartLevel leaves 28 s on the timer, so 29 s runs it out; the fail sound plays once and
        // the complete sound never.
        Run("wait 29");
        Assert.True(Shown("LevelFailed"));
        Assert.Equal(1, Count("[sound] levelFailed at volume 1"));
        Assert.Equal(0, Count("[sound] levelComplete at volume 1"));
    }

    [Fact]
    public void PauseNearlyStopsTimeAndResumeUndoesIt()
    {
        StartLevel();
        Run("click Pause");
        Assert.True(Shown("PauseScreen"));
        // Pausing cuts timeScale to almost zero, so two seconds of waiting leave the timer at 28.
        Assert.True(Time.timeScale < 0.001f);
        Assert.Contains("[music paused]", Output);
        Assert.Contains("[sound] pause at volume 1", Output);
        Assert.Contains("[ad] AdMob interstitial", Output);
        Run("wait 2");
        Assert.Equal("28", TextOf("Timer"));

        Run("click Resume");
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);
        // gpSound has now started twice, once after OK and again on Resume; then two seconds take
        // the timer from 28 to 26.
        Assert.Equal(2, Count("[music] gpSound at volume 1"));
        Run("wait 2");
        Assert.Equal("26", TextOf("Timer"));
    }

    [Fact]
    public void RestartReloadsTheLevelNextGoesOnAndHomeReturnsToTheMenu()
    {
        StartLevel();
        // Restart from the pause screen reloads the level at normal speed with the objective shown
        // again.
        Run("click Pause", "click Restart");
        Assert.True(Shown("Objective"));
        Assert.True(Shown("Level1"));
        Assert.Equal(1f, Time.timeScale);

        CompleteLevel();
        Run("click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.True(Shown("Level2"));

        // FailLevel brings up the fail screen whose Home button returns to the menu.
        FailLevel();
        Run("click Home");
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void RateScreenOpensTheStorePageOrCloses()
    {
        PlayLevel(1);
        CompleteLevel();
        Run("click RateUs");
        Assert.True(Shown("RateScreen"));
        Assert.Contains("[music paused]", Output);
        Run("click Rate");
        Assert.Contains("[open] " + GameConstants._RateUs, Output);
        Assert.False(Shown("RateScreen"));
        Run("click RateUs", "click NotNow");
        Assert.False(Shown("RateScreen"));
    }

    [Fact]
    public void CrashCameraDropsTheScanFollowsEachCarAndTurnsGrey()
    {
        StartLevel();
        Run("hit Car1 Ecar1 20");
        GameObject ecar1 = GameObject.Find("Ecar1");
        GameObject ecar2 = GameObject.Find("Ecar2");
        RCC_Camera camera = GameObject.Find("CrashCamera").GetComponent<RCC_Camera>();
        GameObject filters = At("CrashCamera/Pivot/Camera");
        // Ecar2 is added before Ecar1, yet the camera starts on Ecar1 at distance 12, moves to
        // Ecar2 after 2 s, stays there at 4 s and is back on Ecar1 at 6 s.
        CamScriptCustomized._instance.addCar(ecar2);
        CamScriptCustomized._instance.addCar(ecar1);
        Assert.Same(ecar1, camera.playerCar);
        Assert.Equal(12f, camera.distance);
        Run("wait 2");
        Assert.Same(ecar2, camera.playerCar);
        Run("wait 2");
        Assert.Same(ecar2, camera.playerCar);
        Run("wait 2");
        Assert.Same(ecar1, camera.playerCar);

        // The grayscale filter appears between 9.5 and 10.5 s after the hit; the scan filter is
        // present at 14.5 s and gone by 15.5 s.
        Run("wait 3.5");
        Assert.Null(filters.GetComponent<CameraFilterPack_Color_GrayScale>());
        Run("wait 1");
        Assert.NotNull(filters.GetComponent<CameraFilterPack_Color_GrayScale>());
        Run("wait 4");
        Assert.NotNull(filters.GetComponent<CameraFilterPack_3D_Scan_Scene>());
        Run("wait 1");
        Assert.Null(filters.GetComponent<CameraFilterPack_3D_Scan_Scene>());
    }

    [Fact]
    public void ExplosionParticlesPushAndBlackenAndKeepRealSpeedWhenSlowed()
    {
        StartLevel();
        Run("hit Car1 Ecar1 20");
        GameObject ecar1 = GameObject.Find("Ecar1");
        float push = ecar1.GetComponent<Rigidbody>().force.z;
        Run("particle Explosion(Clone) Ecar1");
        // A particle hit adds 50 to the z force and turns the car black.
        Assert.Equal(push + 50, ecar1.GetComponent<Rigidbody>().force.z);
        Assert.Equal(Color.black, ecar1.GetComponent<Renderer>().material.color);

        Run("click Pause", "wait 1");
        // The explosion's particle time still advances about 1 s during a second of paused play.
        Assert.InRange(GameObject.Find("Explosion(Clone)").GetComponent<ParticleSystem>().time, 1f, 1.1f);
    }

    [Fact]
    public void InspectorTestFlagsForceEachOutcomeOnce()
    {
        PlayLevel(1);
        // The flag is set before OK, so the level fails with no countdown, showing one
        // interstitial.
        GamePlayScript._instance.levelfailTest = true;
        Run("wait 1");
        Assert.True(Shown("LevelFailed"));
        Assert.Equal(1, Count("[sound] levelFailed at volume 1"));
        Assert.Equal(1, Count("[ad] AdMob interstitial"));

        // Restart from the fail screen gives a fresh level where the complete flag works once too.
        Run("click Restart");
        GamePlayScript._instance.levelcompleteTest = true;
        Run("wait 1");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(1, Count("[sound] levelComplete at volume 1"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void AdRotationWrapsFromChartboostToUnityAndIgnoresOtherValues()
    {
        // The rotation traced here is 0 Unity, 1 AdMob, 2 Chartboost, then back to 0.
        PlayerPrefs.SetInt("Ads", 2);
        Commands.Start();
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        PlayerPrefs.SetInt("Ads", 2);
        PlayLevel(1);
        FailLevel();
        // One Chartboost ad comes from the restart and one from the fail screen; each moves the
        // counter from 2 to 0.
        Assert.Equal(2, Count("[ad] Chartboost interstitial"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));

        PlayerPrefs.SetInt("Ads", 5);
        // The log is cleared so only this restart's output is checked: with Ads at 5 no
        // interstitial appears and the value is left as is.
        output.GetStringBuilder().Clear();
        Commands.Start();
        Assert.DoesNotContain("interstitial", Output);
        Assert.Equal(5, PlayerPrefs.GetInt("Ads"));
    }

    [Fact]
    public void OnlyCompletingTheHighestUnlockedLevelUnlocksTheNext()
    {
        // With three levels unlocked, finishing level 2 changes nothing; finishing level 3 after
        // Next raises the count to 4.
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        PlayLevel(2);
        CompleteLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));

        Run("click Next");
        CompleteLevel();
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void NextAfterTheLastLevelGoesToTheMenu()
    {
        // Level 7 is the last, so Next after completing it goes back to the menu.
        PlayerPrefs.SetInt("UnlockedLevels", 7);
        PlayLevel(7);
        CompleteLevel();
        Run("click Next");
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void ALockedCarCannotBeSelected()
    {
        // Car2 is locked, so Select keeps the car screen open.
        Run("click Play", "click Next", "click Select");
        Assert.False(Shown("LevelSelection"));
        Assert.True(Shown("CarSelection"));
    }
}
