/*
 * Builds the menu and level scenes in code, wiring each script's fields to named objects, and
 * drives them: StartLevel goes from the menu into a level, Run plays frames, and Enter and Hit
 * hand the bike what physics would. Each build runs inside SceneManager.LoadScene, so every field
 * is set before any script wakes. Later lookups go by name through GameObject.Find, which returns
 * the first active match, so names must stay unique and match what the scripts and tests look for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the scenes as the editor's scene files would hold them, from the real scripts.
public static class Scenes
{
    public static void MainMenu() => SceneManager.LoadScene("MainMenu", () =>
    {
        var menu = Add<MainMenuScript>("MainMenu");
        menu.ExitDialouge = Hidden("ExitDialouge");
        menu.GarageDialouge = Hidden("GarageDialouge");
        menu.MainmenuButtons = Make("MainmenuButtons");
        menu.LOGO = Make("LOGO");
        menu.privacyDial = Hidden("privacyDial");
        Add<AudioSource>("MainmenuSound");
    });

    public static void Level() => SceneManager.LoadScene("Level", () =>
    {
        var game = Add<GamePlayScript>("GamePlay");
        game.Controls = Make("Controls");
        // Both buttons sit under Controls, so hiding Controls hides them too while their own
        // activeSelf stays as it was.
        var left = Make("LeftButton", game.Controls);
        var right = Make("RightButton", game.Controls);
        // The timer text sits under TimerPanel; whether the timer is shown is read from that
        // parent's activeSelf.
        game.TimeText = Add<Text>("TimeText", Make("TimerPanel"));
        game.levelText = Add<Text>("levelText");
        game.PauseDialouge = Hidden("PauseDialouge");
        game.RateDialouge = Hidden("RateDialouge");
        game.CompleteDialog = Hidden("CompleteDialog");
        game.FailDialog = Hidden("FailDialog");
        game.completeImg = Add<Text>("completeImg");
        game.failedImg = Add<Text>("failedImg");
        game.completeImg.enabled = game.failedImg.enabled = false;
        game.CashText = Add<Text>("CashText");
        game.LevelTime = 90;

        var pause = Add<PauseScript>("Pause");
        pause.Pausedialouge = game.PauseDialouge;
        pause.ButtonsTick = Make("ButtonsTick");
        pause.TiltTick = Hidden("TiltTick");
        pause.Buttonss1 = left;
        pause.Buttonss2 = right;

        var settings = Add<SettingScript>("Settings");
        settings.fast = Add<Image>("Fastest");
        settings.go = Add<Image>("Good");
        settings.fn = Add<Image>("Fantastic");

        Add<PlanePositionScript>("Plane");
        foreach (var sound in new[] { "jetSound", "PauseMenuSound", "checkPointSoundEffect", "winerSoundEffect", "LoseAudioEffect" })
            Add<AudioSource>(sound);
        Add<GoogleMobileAdsDemoScript>("GoogleAds");

        var levels = Add<LevelsHandlerScript>("LevelsHandler");
        levels.StartPoint = Make("StartPoint").transform;
        // Checkpoint i stands at z = 100·i with pitch 10, yaw 15·i and roll 5, so CheckPoint1 is
        // at (0, 0, 100) with yaw 15; the tag makes Make give each one a Collider.
        levels.CheckPoints = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            var point = levels.CheckPoints[i - 1] = Make("CheckPoint" + i, tag: "CheckPoint");
            point.transform.position = new Vector3(0, 0, 100 * i);
            point.transform.localEulerAngles = new Vector3(10, 15 * i, 5);
        }
        Make("Finish", tag: "finalpos");
        // Find sees Finish because it was just made and is still active; the effect starts hidden
        // under it.
        Make("FinishEffect", GameObject.Find("Finish")).SetActive(false);
        Make("Hurdle", tag: "hurdle");

        var bike = Make("Bike");
        bike.AddComponent<Rigidbody>().isKinematic = true;
        // Its Awake, which sets SelectedCar, waits for LoadScene's enable pass, like every script
        // added during the build.
        bike.AddComponent<VehicleManager>();
        bike.AddComponent<VehicleNitro>();
        var points = bike.AddComponent<pointScript>();
        points.StuntFailedDialouge = Hidden("StuntFailedDialouge");
        points.videoBar = Add<Image>("videoBar", points.StuntFailedDialouge);
    });

    // From the main menu's Play into a level, as the player goes.
    public static void StartLevel(int level, int mode)
    {
        MainMenu();
        // One frame runs the menu's Start before Play is clicked.
        Run(0.125f);
        Object.FindObjectOfType<MainMenuScript>().PlayClicked();
        // "LevelSelection" has no script in this code: save what its choice would, and load the level.
        PlayerPrefs.SetInt("C_Level", level);
        PlayerPrefs.SetInt("ModeSelection", mode);
        Level();
    }

    // Frames of 1/8 s, which float time adds up exactly.
    public static void Run(float seconds)
    {
        // The frame count is seconds × 8, rounded to even on a tie: 1.5 s gives 12 frames, and
        // 0.0625 s gives none.
        for (int i = 0; i < System.Math.Round(seconds * 8); i++) SceneManager.PlayFrame(0.125f);
    }

    // What physics tells the bike on touching a trigger or hitting a collider.
    public static void Enter(string name) => VehicleManager.SelectedCar.SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
    public static void Hit(string name) => VehicleManager.SelectedCar.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // A tagged object is one the bike can touch, so it gets a Collider for Enter to pass.
        if (tag != "Untagged") g.AddComponent<Collider>();
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static GameObject Hidden(string name)
    {
        var g = Make(name);
        g.SetActive(false);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
}
