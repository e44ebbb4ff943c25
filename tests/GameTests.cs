/*
 * Plays the game through the Play base's commands, from the splash screen through the menus and
 * levels, and checks scenes, canvases, texts, sliders, time scale, PlayerPrefs and the player log.
 * StartLevel and Finish bring a run to a level and through its pick-up and drop-off, while Shown
 * and Level read which objects a step left active. Each case starts from a fresh launch with empty
 * PlayerPrefs, so unlocks come only from its own steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>Whether the first count children of parent, or each one's child 0, are active.</summary>
    private static bool[] Shown(Transform parent, int count, bool childZero = false)
    {
        return Enumerable.Range(0, count)
            .Select(i => (childZero ? parent.GetChild(i).GetChild(0) : parent.GetChild(i)).gameObject.activeSelf).ToArray();
    }

    private static Transform Level(int level)
    {
        return GameObject.Find("Levels").transform.GetChild(level);
    }

    [Fact]
    public void LaunchSetsUpTheAdsAndOpensTheMainMenuAfterTwoSeconds()
    {
        Assert.Equal(1, Logged("FenvoLio Banner HandleAdLoaded event received."));
        Assert.True(AdsManager.isAdmobInterstitialLoaded());
        Assert.True(AdNetwork_Admob.interstitialGP.IsLoaded());
        // The splash holds for two seconds: at 1.98 s it still shows, and 0.02 s more reaches 2.00
        // s and the main menu.
        Assert.Contains("scene: SplashScene", Do("wait 1.98", "look"));
        Assert.Contains("scene: MainMenuScene", Do("wait 0.02", "look"));
    }

    [Fact]
    public void MainMenuPlaysOpensTheMarketAndAsksBeforeQuitting()
    {
        Assert.Contains("scene: LevelSelectionScene", Do("wait 2", "click MainMenu OnPlay", "look"));
        Do("click LevelSelection OnBackClick", "click MainMenu OnMoreGames", "click MainMenu OnRateUs");
        Assert.Equal(1, Logged("OpenURL market://search?q=pub:Sample Publisher"));
        Assert.Equal(1, Logged("OpenURL market://details?id=com.example.app"));
        // OnPlay has already opened one interstitial, so later openings are counted from this
        // baseline.
        int shown = Logged("FenvoLio HandleInterstitialOpened event received");
        Assert.Contains("canvas: ExitCanvas", Do("click MainMenu OnExit", "look"));
        Assert.DoesNotContain("canvas: ExitCanvas", Do("click MainMenu OnNo", "look"));
        Assert.Contains("canvas: ExitCanvas", Do("key Escape", "look"));
        // The exit button, No and Escape together are expected to open two more interstitials.
        Assert.Equal(shown + 2, Logged("FenvoLio HandleInterstitialOpened event received"));
        Do("click MainMenu OnYes");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void LevelSelectionShowsAnAdUnlocksLevelOneAndOpensUnlockedLevels()
    {
        Do("wait 2", "click MainMenu OnPlay");
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpened event received"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        // Child 0 of each of the first five entries is hidden only for unlocked levels, and a
        // fresh run has unlockedLevels 1, so only the first is hidden.
        Assert.Equal(new[] { false, true, true, true, true }, Shown(GameObject.Find("GameLevels").transform, 5, true));
        Assert.Contains("scene: GamePlayScene1", Do("click LevelSelection OnLevelClick 1", "look"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));
        Finish();
        Do("click GameplayUI OnNext", "click GameplayUI OnPause", "click GameplayUI OnHome", "click MainMenu OnPlay");
        Assert.Equal(new[] { false, false, true, true, true }, Shown(GameObject.Find("GameLevels").transform, 5, true));
        Assert.Contains("scene: MainMenuScene", Do("click LevelSelection OnBackClick", "look"));
    }

    [Fact]
    public void LevelStartsAtItsPlaceWithItsClockAndWaitsForReady()
    {
        StartLevel(1);
        Assert.True(Level(1).gameObject.activeSelf);
        Assert.False(Level(2).gameObject.activeSelf);
        Assert.Equal(GameObject.Find("StartPos1").transform.position, GameObject.Find("Car").transform.position);
        // Level 1's clock counts down from 110 s, so one second in it reads 01:49.
        Assert.Contains("text TimeText: 01:49", Do("wait 1", "look"));
        // Four more seconds leave it at 01:48 with time scale 0, so the level waits for Ready.
        string frozen = Do("wait 1", "wait 3", "look");
        Assert.Contains("text TimeText: 01:48", frozen);
        Assert.Contains("text LevelText: 1", frozen);
        Assert.Contains("time scale: 0", frozen);
        // Ready hides the objectives panel and restarts time, and one second more gives 01:47.
        string ready = Do("click GameplayUI OnReady", "wait 1", "look");
        Assert.DoesNotContain("canvas: ObjectivesPanel", ready);
        Assert.Contains("text TimeText: 01:47", ready);
    }

    [Fact]
    public void ButtonsAndAxesDriveTheCar()
    {
        StartLevel(1);
        Do("click GameplayUI OnReady", "axis Horizontal 0.5", "axis Vertical 0.25",
            "click GameplayUI OnLeftClickDown", "click GameplayUI OnRightClickDown",
            "click GameplayUI OnBreakClickDown", "click GameplayUI OnRaceClickDown");
        // Each value is the axis plus the buttons' part: with both buttons of each pair down,
        // steering is 0.5 + 1 = 1.5 and acceleration is 0.25 + 1 = 1.25.
        Assert.Contains("car: steering 1.5, acceleration 1.25", Look());
        // With only left and brake still down the buttons give -1, so 0.5 - 1 = -0.5 and 0.25 - 1
        // = -0.75; once all are up, only the axes remain.
        Assert.Contains("car: steering -0.5, acceleration -0.75",
            Do("click GameplayUI OnRightClickUp", "click GameplayUI OnRaceClickUp", "look"));
        Assert.Contains("car: steering 0.5, acceleration 0.25",
            Do("click GameplayUI OnLeftClickUp", "click GameplayUI OnBreakClickUp", "look"));
    }

    [Fact]
    public void StopsPickUpAndDropOffTheLevelsOwnCivilians()
    {
        StartLevel(1);
        Transform arrow = GameObject.Find("DirectionalArrow").transform;
        Do("click GameplayUI OnReady", "enter Car StopFront", "enter Car StopRear", "enter Car PickPoint");
        Assert.Equal(new Vector3(0, 0, 1), arrow.forward);
        // The slider reads 80 after 0.02 s and 20 after 3.02 s, and by 4.12 s the wait is over and
        // the pick-up scores 500, which is why Finish waits 4.2 s at each stop.
        Assert.Contains("slider TimeSlider: 80", Do("wait 0.02", "look"));
        Assert.Contains("slider TimeSlider: 20", Do("wait 3", "look"));
        Assert.Contains("text ScoreText: 500", Do("wait 1.1", "look"));
        // Level 1's two civilians are gone, level 2's stay, the car's first two children now show
        // and the arrow has turned to +x.
        Assert.Equal(new[] { false, false }, Shown(Level(1).GetChild(0), 2));
        Assert.Equal(new[] { true, true }, Shown(Level(2).GetChild(0), 2));
        Assert.Equal(new[] { true, true }, Shown(GameObject.Find("Car").transform, 2));
        Assert.Equal(new Vector3(1, 0, 0), arrow.forward);

        // Stopping again at the drop point adds 1000 to the 500 and hides the car's two children.
        string dropped = Do("exit Car StopFront", "exit Car StopRear",
            "enter Car DropPoint", "enter Car StopFront", "enter Car StopRear", "wait 4.2", "look");
        Assert.Contains("text ScoreText: 1500", dropped);
        Assert.Equal(new[] { false, false }, Shown(GameObject.Find("Car").transform, 2));
    }

    [Fact]
    public void CompletedLevelShowsItsCanvasAndNextOpensTheNextLevel()
    {
        StartLevel(1);
        Finish();
        // The GP interstitial and the won sound come at once, and the completed canvas and the
        // pause follow within 2 s.
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpenedGP event received"));
        Assert.Equal(1, Logged("AudioSource LevelWonSound plays"));
        string done = Do("wait 2", "look");
        Assert.Contains("canvas: CompletedCanvas", done);
        Assert.Contains("time scale: 0", done);
        string next = Do("click GameplayUI OnNext", "wait 1", "look");
        // Next sets levelNumber and unlockedLevels to 2, and level 2's clock starts at 190 s, so
        // it reads 03:09 one second in.
        Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.Contains("text LevelText: 2", next);
        Assert.Contains("text TimeText: 03:09", next);
    }

    [Fact]
    public void ClockRunningOutEndsTheLevel()
    {
        StartLevel(1);
        // 110 s run level 1's clock out, and the time-up canvas shows while time scale is still 1;
        // 2.1 s later the game stops.
        string up = Do("click GameplayUI OnReady", "wait 110", "look");
        Assert.Contains("text TimeText: 00:00", up);
        Assert.Contains("canvas: TimeUpCanvas", up);
        Assert.Contains("time scale: 1", up);
        Assert.Equal(1, Logged("AudioSource LevelFailedSound plays"));
        Assert.Contains("time scale: 0", Do("wait 2.1", "look"));
    }

    [Fact]
    public void ClockRollsMinutesOverAndStaysAtZero()
    {
        StartLevel(1);
        // 110 - 50 = 60 s reads 01:00, and one more second rolls the minute over to 00:59.
        Assert.Contains("text TimeText: 01:00", Do("click GameplayUI OnReady", "wait 50", "look"));
        Assert.Contains("text TimeText: 00:59", Do("wait 1", "look"));
        // 62 s more would go below zero, but the clock stays at 00:00; after resuming, 3 s neither
        // stop time again nor replay the failed sound.
        string after = Do("wait 62", "click GameplayUI OnResume", "wait 3", "look");
        Assert.Contains("text TimeText: 00:00", after);
        Assert.Contains("time scale: 1", after);
        Assert.Equal(1, Logged("AudioSource LevelFailedSound plays"));
    }

    [Fact]
    public void HittingAnObstacleCrashesAtOnce()
    {
        StartLevel(1);
        // A hit on Plan shows the crashed canvas and stops time at once, and logs the crash sound,
        // the GP interstitial and the failed sound once each.
        string crashed = Do("click GameplayUI OnReady", "hit Car Plan", "look");
        Assert.Contains("canvas: CrashedCanvas", crashed);
        Assert.Contains("time scale: 0", crashed);
        Assert.Equal(1, Logged("AudioSource CrashSound plays"));
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpenedGP event received"));
        Assert.Equal(1, Logged("AudioSource LevelFailedSound plays"));
        Do("hit Car BusStop");
        Assert.Equal(2, Logged("AudioSource CrashSound plays"));
    }

    [Fact]
    public void TrafficCostsAndEarnsPoints()
    {
        StartLevel(1);
        // Hitting AICar costs 50 and shows AccidentText, which is gone 2 s later.
        string accident = Do("click GameplayUI OnReady", "hit Car AICar", "look");
        Assert.Contains("text ScoreText: -50", accident);
        Assert.Contains("text AccidentText", accident);
        Assert.DoesNotContain("AccidentText", Do("wait 2", "look"));
        // Entering signalAvoided costs 50 more (-50 - 50 = -100) and removes that object.
        string signal = Do("enter Car signalAvoided", "look");
        Assert.Contains("text ScoreText: -100", signal);
        Assert.Contains("text SignalAvoidedText", signal);
        Assert.Null(GameObject.Find("signalAvoided"));
        Assert.DoesNotContain("SignalAvoidedText", Do("wait 2", "look"));
        // Leaving RulesFollowed earns 25, so -100 + 25 = -75 after the 1 s wait.
        string rules = Do("exit Car RulesFollowed", "wait 1", "look");
        Assert.Contains("text ScoreText: -75", rules);
        Assert.Contains("text RulesFollowedText", rules);
    }

    [Fact]
    public void InGameMenuPausesReplaysAndGoesHome()
    {
        StartLevel(1);
        Do("click GameplayUI OnHelp", "click GameplayUI OnMoreGames");
        Assert.Equal(1, Logged("I need Help"));
        Assert.Equal(1, Logged("OpenURL market://search?q=pub:Sample Publisher"));
        string paused = Do("click GameplayUI OnReady", "wait 5", "click GameplayUI OnPause", "look");
        Assert.Contains("canvas: PauseCanvas", paused);
        Assert.Contains("time scale: 0", paused);
        string resumed = Do("click GameplayUI OnResume", "look");
        Assert.DoesNotContain("canvas: PauseCanvas", resumed);
        Assert.Contains("time scale: 1", resumed);
        // Replay restarts the clock, so it reads 01:49 one second in, and opens one GP
        // interstitial; going home opens a second one.
        Assert.Contains("text TimeText: 01:49", Do("click GameplayUI OnPause", "click GameplayUI OnReplay", "wait 1", "look"));
        Assert.Equal(1, Logged("FenvoLio HandleInterstitialOpenedGP event received"));
        Assert.Contains("scene: MainMenuScene", Do("click GameplayUI OnPause", "click GameplayUI OnHome", "look"));
        Assert.Equal(2, Logged("FenvoLio HandleInterstitialOpenedGP event received"));
    }

    [Fact]
    public void LevelRectanglesStayHidden()
    {
        StartLevel(1);
        Transform rectangles = GameObject.Find("Rectangles").transform;
        Do("wait 0.02");
        Assert.Equal(new[] { false, false, false, false, true, true }, Shown(rectangles, 6));
        // A rectangle switched on by hand is hidden again within one 0.02 s step.
        rectangles.GetChild(0).gameObject.SetActive(true);
        Do("wait 0.02");
        Assert.False(rectangles.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void LeavingTheStopEarlyStartsTheWaitOver()
    {
        StartLevel(1);
        // Leaving StopRear 2 s into the wait removes the slider, and 3 s more give no score.
        string left = Do("click GameplayUI OnReady", "enter Car PickPoint", "enter Car StopFront", "enter Car StopRear",
            "wait 2", "exit Car StopRear", "wait 3", "look");
        Assert.DoesNotContain("slider", left);
        Assert.Contains("text ScoreText: 0", left);
        // Entering the rear stop again starts the wait over at 100, so 3 s later it is still
        // running and the score is still 0.
        Assert.Contains("slider TimeSlider: 100", Do("enter Car StopRear", "look"));
        Assert.Contains("text ScoreText: 0", Do("wait 3", "look"));
    }

    [Fact]
    public void PickPointDoesNothingWhenADropIsNext()
    {
        StartLevel(1);
        Do("click GameplayUI OnReady", "enter Car PickPoint", "enter Car StopFront", "enter Car StopRear", "wait 4.2",
            "exit Car StopFront", "exit Car StopRear");
        // With a drop next, the pick point starts no wait, so the score stays 500.
        string again = Do("enter Car PickPoint", "enter Car StopFront", "enter Car StopRear", "wait 4.2", "look");
        Assert.DoesNotContain("slider", again);
        Assert.Contains("text ScoreText: 500", again);
    }

    [Fact]
    public void SignalCostsOnceAndHoldsBackTheRulesBonus()
    {
        StartLevel(1);
        // The second entry finds no active signalAvoided, so the signal costs 50 only once, and
        // the RulesFollowed exit adds nothing after it.
        string screen = Do("click GameplayUI OnReady", "enter Car signalAvoided", "exit Car RulesFollowed",
            "enter Car signalAvoided", "look");
        Assert.Contains("no active object named signalAvoided", screen);
        Assert.Contains("text ScoreText: -50", screen);
    }

    [Fact]
    public void LockedLevelStaysShutAndAnEarlierLevelKeepsTheUnlocks()
    {
        Assert.Contains("scene: LevelSelectionScene", Do("wait 2", "click MainMenu OnPlay", "click LevelSelection OnLevelClick 2", "look"));
        Do("click LevelSelection OnLevelClick 1");
        Finish();
        Do("click GameplayUI OnNext");
        Finish();
        // Two finishes reach level 3 with unlockedLevels 3, and replaying level 1 then sets
        // levelNumber to 2 without lowering unlockedLevels.
        Do("click GameplayUI OnNext", "click GameplayUI OnPause", "click GameplayUI OnHome",
            "click MainMenu OnPlay", "click LevelSelection OnLevelClick 1");
        Finish();
        Do("click GameplayUI OnNext");
        Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
    }

    [Fact]
    public void LevelFiveCompletesTheGame()
    {
        StartLevel(1);
        // Levels 2 to 5 start at 190, 200, 210 and 230 s, each read one second after Next.
        foreach (string clock in new[] { "03:09", "03:19", "03:29", "03:49" })
        {
            Finish();
            Assert.Contains("text TimeText: " + clock, Do("click GameplayUI OnNext", "wait 1", "look"));
        }
        // Finishing level 5 shows the game-completed canvas instead of the level-completed one and
        // plays its own sound.
        Finish();
        string end = Look();
        Assert.Contains("canvas: GameCompletedCanvas", end);
        Assert.DoesNotContain("canvas: CompletedCanvas", end);
        Assert.Equal(1, Logged("AudioSource GameCompletedSound plays"));
    }
}
