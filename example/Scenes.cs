using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the editor's scene files would hold them, from the real scripts.
/// </summary>
public static class Scenes
{
    public static void MainMenu() => SceneManager.LoadScene("MainMenu", () =>
    {
        var menu = Add<MainMenuScript>("MainMenu");
        menu.ExitDialouge = Make("ExitDialouge", active: false);
        menu.RateDialouge = Make("RateDialouge", active: false);
        menu.GarageDialouge = Make("GarageDialouge", active: false);
        menu.MainmenuButtons = Make("MainmenuButtons");
        menu.LOGO = Make("LOGO");
        menu.privacyDial = Make("privacyDial", active: false);
        Add<AudioSource>("MainmenuSound");
    });

    public static void Level() => SceneManager.LoadScene("Level", () =>
    {
        var game = Add<GamePlayScript>("GamePlay");
        game.Controls = Make("Controls");
        var left = Make("LeftButton", game.Controls);
        var right = Make("RightButton", game.Controls);
        game.TimeText = Add<Text>("TimeText", Make("TimerPanel"));
        game.levelText = Add<Text>("levelText");
        game.PauseDialouge = Make("PauseDialouge", active: false);
        game.RateDialouge = Make("RateDialouge", active: false);
        game.CompleteDialog = Make("CompleteDialog", active: false);
        game.FailDialog = Make("FailDialog", active: false);
        game.completeImg = Add<Text>("completeImg");
        game.failedImg = Add<Text>("failedImg");
        game.completeImg.enabled = game.failedImg.enabled = false;
        game.CashText = Add<Text>("CashText");
        game.FailedPOS = Make("FailedPOS");
        game.LevelTime = 90;

        var pause = Add<PauseScript>("Pause");
        pause.Pausedialouge = game.PauseDialouge;
        pause.ButtonsTick = Make("ButtonsTick");
        pause.TiltTick = Make("TiltTick", active: false);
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
        levels.CheckPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            levels.CheckPoints[i] = Make("CheckPoint" + (i + 1), tag: "CheckPoint");
            levels.CheckPoints[i].transform.position = new Vector3(0, -50 * (i + 1), 100 * (i + 1));
            levels.CheckPoints[i].transform.localEulerAngles = new Vector3(10, 15 * i, 5);
        }
        Make("Finish", tag: "finalpos");
        Make("FinishEffect", GameObject.Find("Finish"), active: false);
        Make("Hurdle", tag: "hurdle");

        var bike = Make("Bike");
        bike.AddComponent<Rigidbody>().isKinematic = true;
        bike.AddComponent<VehicleManager>();
        bike.AddComponent<VehicleNitro>();
        var points = bike.AddComponent<pointScript>();
        points.StuntFailedDialouge = Make("StuntFailedDialouge", active: false);
        points.VideoBTN = Make("VideoBTN", points.StuntFailedDialouge);
        points.videoBar = Add<Image>("videoBar", points.StuntFailedDialouge);
    });

    /// <summary>From the main menu's Play into a level, as the player goes.</summary>
    public static void StartLevel(int level, int mode)
    {
        MainMenu();
        SceneManager.PlayFrame(0.125f);
        Object.FindObjectOfType<MainMenuScript>().PlayClicked();
        // "LevelSelection" has no script in this code: save what its choice would, and load the level.
        PlayerPrefs.SetInt("C_Level", level);
        PlayerPrefs.SetInt("ModeSelection", mode);
        Level();
    }

    /// <summary>Plays frames of 1/8 s, which float time adds up exactly, for the given seconds.</summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 8); i++) SceneManager.PlayFrame(0.125f);
    }

    /// <summary>What physics would tell the bike on touching a trigger or hitting a collider.</summary>
    public static void Enter(string name) => VehicleManager.SelectedCar.SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
    public static void Hit(string name) => VehicleManager.SelectedCar.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (tag != "Untagged") g.AddComponent<Collider>();
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
}
