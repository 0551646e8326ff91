/*
 * xUnit tests build the scenes through Scenes, then act through the scripts' public methods, key
 * presses and physics messages. They check active states, texts, saved PlayerPrefs and the ad
 * stubs' counters. The scene, Time, PlayerPrefs and those counters are static, so parallel runs
 * are off and the SceneTest constructor resets saved values and the time scale. Counters are read
 * before an action and compared after it. SceneTest's Menu and Level helpers load a scene and play
 * one 1/8-second frame before returning its script. Flags such as Advertisement.isInitialized are
 * not reset by the constructor and stay as a test leaves them.
 */
using System;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install would: nothing saved and time running.
public abstract class SceneTest
{
    protected SceneTest()
    {
        // PlayerPrefs and Time are static, so without this one test's saves or a pause would carry
        // into the next.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Bike => VehicleManager.SelectedCar;

    protected static MainMenuScript Menu()
    {
        Scenes.MainMenu();
        // One frame runs every script's Start before the caller looks.
        Scenes.Run(0.125f);
        return Find<MainMenuScript>();
    }

    protected static GamePlayScript Level(int level = 1, int mode = 0)
    {
        Scenes.StartLevel(level, mode);
        Scenes.Run(0.125f);
        return Find<GamePlayScript>();
    }

    // The two control buttons, then the Buttons and Tilt ticks.
    protected static bool[] Shown(PauseScript p) => new[] { p.Buttonss1.activeSelf, p.Buttonss2.activeSelf, p.ButtonsTick.activeSelf, p.TiltTick.activeSelf };

    /// <summary>
    /// Find sees only active objects, so this throws if the sound's object is hidden or missing.
    /// </summary>
    protected static bool Playing(string sound) => GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;
}

public class JobTests : SceneTest
{
    [Fact]
    public void Job01_MenuStartShowsPrivacyOnceAndHidesTheLogo()
    {
        // It is cleared first, so the true read below shows that the menu's start initialized
        // Unity Ads.
        Advertisement.isInitialized = false;
        var menu = Menu();
        Assert.Equal((true, 1f, true, true), (menu.privacyDial.activeSelf, GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume, Advertisement.isInitialized, menu.LOGO.activeSelf));
        Scenes.Run(2);
        Assert.False(menu.LOGO.activeSelf);
        // A second load builds a fresh scene, yet the panel stays hidden.
        Assert.False(Menu().privacyDial.activeSelf);
    }

    [Fact]
    public void Job02_EscapeOpensTheExitDialogWithAnAdAndConfirmQuits()
    {
        var menu = Menu();
        int ads = Advertisement.shown;
        // A key press counts for one frame only, as PlayFrame clears keys at its end.
        Input.keysDown.Add(KeyCode.Escape);
        Scenes.Run(0.125f);
        Assert.Equal((true, ads + 1), (menu.ExitDialouge.activeSelf, Advertisement.shown));
        // Without Unity Ads, Chartboost stands in.
        Advertisement.isInitialized = false;
        int chartboost = Chartboost.shown;
        menu.ShowExitdialouge();
        Assert.Equal(chartboost + 1, Chartboost.shown);
        menu.CancleExit();
        Assert.False(menu.ExitDialouge.activeSelf);
        menu.ConfirmExit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Job03_GarageOpensAndCloses()
    {
        var menu = Menu();
        menu.OpebGarageClicked();
        Assert.Equal((true, false), (menu.GarageDialouge.activeSelf, menu.MainmenuButtons.activeSelf));
        menu.CloseGarageClicked();
        Assert.Equal((false, true), (menu.GarageDialouge.activeSelf, menu.MainmenuButtons.activeSelf));
    }

    [Fact]
    public void Job04_PlayAsksForLevelSelection()
    {
        Menu().PlayClicked();
        // Application.LoadLevel only records the name, and nothing builds that scene.
        Assert.Equal("LevelSelection", SceneManager.requestedScene);
    }

    [Fact]
    public void Job05_LinksOpenTheirAddresses()
    {
        var menu = Menu();
        menu.privacyLink();
        Assert.Contains("privacy-policy", Application.openedURL);
        menu.RateUSClicked();
        Assert.StartsWith("market://details", Application.openedURL);
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        menu.MoreAPPSClicked();
        Assert.StartsWith("market://search", Application.openedURL);
        menu.fb_Click();
        Assert.Contains("facebook", Application.openedURL);
    }

    [Theory]
    [InlineData(10, 0, 90, true)]
    [InlineData(13, 1, 100, false)]
    [InlineData(14, 0, 110, true)]
    public void Job06_LevelStartSetsTheSceneAndTheLevelTime(int level, int mode, float levelTime, bool timerShown)
    {
        var game = Level(level, mode);
        // A clone is named after the loaded object plus (Clone).
        Assert.NotNull(GameObject.Find("DOWN_HILL(Clone)"));
        Assert.Equal((false, timerShown, "Level" + level, levelTime),
            (Bike.GetComponent<Rigidbody>().isKinematic, game.TimeText.transform.parent.gameObject.activeSelf, game.levelText.text, game.LevelTime));
    }

    [Fact]
    public void Job07_CountdownShowsMinutesAndSecondsAndStopsAtZero()
    {
        var game = Level(1, 1);
        // One frame takes 0.125 off: 125.825 becomes 125.7, shown as 2 minutes 5 seconds, and 75.5
        // becomes 75.375, shown as 1 : 15.
        GamePlayScript.currentTime = 125.825f;
        Scenes.Run(0.125f);
        Assert.Equal("2 : 05", game.TimeText.text);
        GamePlayScript.currentTime = 75.5f;
        Scenes.Run(0.125f);
        Assert.Equal("1 : 15", game.TimeText.text);
        GamePlayScript.currentTime = 0.1f;
        Scenes.Run(0.25f);
        // 0.1 − 0.125 leaves −0.025 after the first frame, the second frame takes nothing more
        // off, and the text shows 0 : 00.
        Assert.Equal(-0.025, GamePlayScript.currentTime, 3);
        Assert.Equal("0 : 00", game.TimeText.text);
        // Free mode: the clock at zero ends nothing.
        Assert.False(Find<pointScript>().StuntFailedDialouge.activeSelf);
    }

    [Fact]
    public void Job08_CheckpointsCountAndEnableTheNext()
    {
        Level();
        var points = Find<LevelsHandlerScript>().CheckPoints;
        Scenes.Enter("CheckPoint1");
        Assert.Equal((false, true, 1, true), (points[0].activeSelf, points[1].activeSelf, LevelsHandlerScript.point, Playing("checkPointSoundEffect")));
        Assert.Same(points[0].transform, LevelsHandlerScript.lastCheckPointPosition);
        Scenes.Enter("CheckPoint2");
        Scenes.Enter("CheckPoint3");
        Assert.Equal(3, LevelsHandlerScript.point);
        Assert.Same(points[2].transform, LevelsHandlerScript.lastCheckPointPosition);
    }

    [Fact]
    public void Job09_FinishCompletesTheLevel()
    {
        var game = Level();
        int interstitials = GoogleMobileAdsDemoScript.shown;
        Scenes.Enter("Finish");
        // A first finish with nothing saved pays 500 cash and raises T_Levels from its default 1
        // to 2.
        Assert.Equal((true, true, true, "500", 500, 2, true), (Playing("winerSoundEffect"), GameObject.Find("FinishEffect").activeSelf,
            Bike.GetComponent<Rigidbody>().isKinematic, game.CashText.text, PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("T_Levels"), game.RateDialouge.activeSelf));
        // The interstitial comes within two seconds; the complete dialog and the hidden bike come
        // only after three.
        Scenes.Run(2);
        Assert.Equal((interstitials + 1, false), (GoogleMobileAdsDemoScript.shown, game.CompleteDialog.activeSelf));
        Scenes.Run(1);
        Assert.Equal((true, false), (game.CompleteDialog.activeSelf, Bike.activeSelf));
    }

    [Fact]
    public void Job10_RateDialogOnEveryOtherCompletionUntilLiked()
    {
        // PlayerPrefs carry across the five levels because the constructor runs once per test. The
        // dialog shows on the first and third finishes, the third is liked, and none shows after.
        var shown = "";
        for (int i = 0; i < 5; i++)
        {
            var game = Level();
            Scenes.Enter("Finish");
            shown += game.RateDialouge.activeSelf ? "Y" : "n";
            if (i == 2) game.LikeClicked(); else game.LaterClicked();
            Assert.False(game.RateDialouge.activeSelf);
        }
        Assert.Equal(("YnYnn", 1), (shown, PlayerPrefs.GetInt("AlreadyRated")));
        Assert.StartsWith("market://details", Application.openedURL);
    }

    [Fact]
    public void Job11_HurdleEndsTheRoundOnceAndTheFinishNoLongerWins()
    {
        var game = Level();
        int ads = Advertisement.shown;
        Scenes.Hit("Hurdle");
        Assert.Equal((true, false), (game.failedImg.enabled, game.Controls.activeSelf));
        // A second hit and the finish add nothing: one ad, no complete dialog and no cash.
        Scenes.Hit("Hurdle");
        Scenes.Enter("Finish");
        Scenes.Run(2);
        Assert.Equal((ads + 1, false), (Advertisement.shown, game.FailDialog.activeSelf));
        Scenes.Run(1);
        Assert.Equal((true, false, false, 0), (game.FailDialog.activeSelf, Bike.activeSelf, game.CompleteDialog.activeSelf, PlayerPrefs.GetInt("Cash")));
    }

    [Fact]
    public void Job12_TimeUpFailsTheStuntThenGameOverOnceTheBarIsFull()
    {
        var game = Level();
        // Without Unity Ads, game over shows the Google interstitial.
        Advertisement.isInitialized = false;
        int google = GoogleMobileAdsDemoScript.shown;
        GamePlayScript.currentTime = 0.1f;
        // Times count from the clock running out: the stunt fails at 0.125 s, the bike is
        // kinematic by 1.625 s, and the fail dialog and Google ad come by 8.875 s.
        Scenes.Run(0.125f);
        Assert.Equal((true, true, true, false), (Find<pointScript>().StuntFailedDialouge.activeSelf, Playing("LoseAudioEffect"), pointScript.over, Bike.GetComponent<Rigidbody>().isKinematic));
        Scenes.Run(1.5f);
        Assert.True(Bike.GetComponent<Rigidbody>().isKinematic);
        Scenes.Run(3.25f);
        Assert.False(game.failedImg.enabled);
        Scenes.Run(4);
        Assert.Equal((true, google + 1), (game.FailDialog.activeSelf, GoogleMobileAdsDemoScript.shown));
        game.OK_Click();
        Assert.True(pointScript.over);
    }

    [Fact]
    public void Job13_RewardedVideoContinuesFromTheLastCheckpoint()
    {
        var game = Level();
        Scenes.Enter("CheckPoint1");
        GamePlayScript.currentTime = 0.1f;
        Scenes.Run(2);
        // A rewarded video that isn't ready changes nothing.
        Advertisement.isInitialized = false;
        game.ShowRewardedAd();
        Assert.True(pointScript.timlimit);
        Advertisement.isInitialized = true;
        var body = Bike.GetComponent<Rigidbody>();
        body.velocity = new Vector3(1, 2, 3);
        game.ShowRewardedAd();
        // CheckPoint1 stands at (0, 0, 100) with angles (10, 15, 5). The bike comes back 1.6
        // higher with only the yaw kept, and the clock goes from −0.025 to 19.975, 20 s more.
        Assert.Equal((new Vector3(0, 1.6f, 100), new Vector3(0, 15, 0), false, Vector3.zero, 0f, false, false), (Bike.transform.position, Bike.transform.localEulerAngles,
            body.isKinematic, body.velocity, Find<pointScript>().videoBar.fillAmount, pointScript.timlimit, pointScript.over));
        Assert.Equal(19.975, GamePlayScript.currentTime, 3);
        // Eight seconds stay inside the 19.975 s given back, so no fail dialog comes.
        Scenes.Run(8);
        Assert.False(game.FailDialog.activeSelf);
        Scenes.Hit("Hurdle");
        Scenes.Run(3);
        // Once the hurdle's round has ended, a rewarded video brings back the bike and the
        // controls.
        game.ShowRewardedAd();
        Assert.True(Bike.activeSelf && game.Controls.activeSelf);
    }

    [Fact]
    public void Job14_PauseHoldsTheCountdownAndPendingStepsUntilResumeRestartOrHome()
    {
        var game = Level();
        var pause = Find<PauseScript>();
        int ads = Advertisement.shown;
        float left = GamePlayScript.currentTime;
        game.pausebuttonclicked();
        // With timeScale 0, each frame adds nothing to Time.time, so the countdown and any Invoke
        // stay where they were.
        Scenes.Run(5);
        Assert.Equal((true, 0f, true, ads + 1, left), (Playing("PauseMenuSound"), Time.timeScale, game.PauseDialouge.activeSelf, Advertisement.shown, GamePlayScript.currentTime));
        pause.ResumeGame();
        Assert.Equal((1f, false), (Time.timeScale, game.PauseDialouge.activeSelf));
        Scenes.Hit("Hurdle");
        game.pausebuttonclicked();
        // The fail dialog the hurdle queued waits through the pause and shows within three seconds
        // of resuming.
        Scenes.Run(5);
        Assert.False(game.FailDialog.activeSelf);
        pause.ResumeGame();
        Scenes.Run(3);
        Assert.True(game.FailDialog.activeSelf);
        game.pausebuttonclicked();
        pause.RestartGame();
        Assert.Equal((1f, "Level"), (Time.timeScale, SceneManager.requestedScene));
        Level().pausebuttonclicked();
        Find<PauseScript>().GoToHome();
        Assert.Equal((1f, "MainMenu"), (Time.timeScale, SceneManager.requestedScene));
    }

    [Fact]
    public void Job15_ControlChoiceIsSavedAndFollowedAtTheNextStart()
    {
        Level();
        var pause = Find<PauseScript>();
        pause.SelectTilt();
        Assert.Equal(new[] { false, false, false, true }, Shown(pause));
        // Tilt is saved as 3, and buttons as 1.
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        pause.ButtonOption();
        Assert.Equal(new[] { true, true, true, false }, Shown(pause));
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        pause.SelectTilt();
        // A new level reads the saved tilt choice.
        Level();
        Assert.Equal(new[] { false, false, false, true }, Shown(Find<PauseScript>()));
    }

    [Fact]
    public void Job16_NitroPushesTheBikeForwardWhileOn()
    {
        var game = Level();
        var body = Bike.GetComponent<Rigidbody>();
        game.NitroClicked(true);
        // Each frame's FixedUpdate adds 20 along the bike's forward axis, since the stub body has
        // unit mass.
        Scenes.Run(0.25f);
        Assert.True(VehicleNitro.isNitro && body.velocity.z > 0);
        game.NitroClicked(false);
        var velocity = body.velocity;
        Scenes.Run(0.25f);
        // Only AddForce changes the stub body's velocity, so with nitro off the velocity holds
        // still.
        Assert.Equal(velocity, body.velocity);
    }

    [Fact]
    public void Job17_QualityButtonsSetTheLevelAndColourTheirOwnButton()
    {
        Level();
        var s = Find<SettingScript>();
        // Fastest, Good and Fantastic set quality levels 0, 3 and 5, and only the clicked button
        // turns green.
        foreach (var (click, level, button) in new (Action, int, Image)[] { (s.FastestQUA, 0, s.fast), (s.GoodQUA, 3, s.go), (s.FantasticQUA, 5, s.fn) })
        {
            click();
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            foreach (var image in new[] { s.fast, s.go, s.fn }) Assert.Equal(image == button ? Color.green : Color.gray, image.color);
        }
    }

    [Fact]
    public void Job18_PlaneFindsTheJetSound()
    {
        Level();
        // The field is private, so reflection reads it.
        var jetSound = typeof(PlanePositionScript).GetField("jetSound", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Same(GameObject.Find("jetSound").GetComponent<AudioSource>(), jetSound.GetValue(Find<PlanePositionScript>()));
    }
}

public class RuleTests : SceneTest
{
    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksTheNextAndAReplayAddsCashOnly()
    {
        // Finishing level 3 with 3 unlocked raises T_Levels to 4; the replay of level 2 leaves it
        // as it is and only adds a second 500 cash.
        PlayerPrefs.SetInt("T_Levels", 3);
        Level(3);
        Scenes.Enter("Finish");
        Level(2);
        Scenes.Enter("Finish");
        Assert.Equal((4, 1000), (PlayerPrefs.GetInt("T_Levels"), PlayerPrefs.GetInt("Cash")));
    }

    [Theory]
    [InlineData(0, true, true, true, true)]
    [InlineData(1, true, true, true, false)]
    [InlineData(2, true, false, false, false)]
    [InlineData(3, false, false, false, true)]
    public void ControlChoiceAsTheLevelAndThePauseMenuReadIt(int controls, bool left, bool right, bool buttonsTick, bool tiltTick)
    {
        // Zero leaves the key unsaved, to check the default.
        if (controls > 0) PlayerPrefs.SetInt("Controls", controls);
        Scenes.StartLevel(1, 0);
        // Every outcome differs from this scene: left button shown, right hidden, both ticks on.
        var pause = Find<PauseScript>();
        // StartLevel builds the level without playing a frame, so these changes come before any
        // Start reads the choice.
        pause.Buttonss2.SetActive(false);
        pause.TiltTick.SetActive(true);
        Scenes.Run(0.125f);
        Assert.Equal(new[] { left, right, buttonsTick, tiltTick }, Shown(pause));
    }
}
