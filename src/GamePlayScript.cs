/*
 * Runs one play session of the downhill level: it spawns the level environment, reads stored mode,
 * control and level settings, counts down a timer, and drives the win, fail and checkpoint-revive
 * flows. Fail and win both run a delayed chain: mark the state, wait two seconds for an ad, then
 * one more second before the result dialog. The static GameStart, GameComplete and currentTime
 * flags are shared across scripts and gate the countdown in Update. Revive through a finished
 * rewarded video puts the vehicle back at the last checkpoint and resumes the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour
{
    /// <summary>
    /// Static, so these survive scene reloads; Start resets them for each new session.
    /// </summary>
    public static bool GameStart, GameComplete;
    public  GameObject Controls;
    public Text TimeText, levelText;
    public float LevelTime;
    public static float currentTime;
    public GameObject PauseDialouge, RateDialouge, CompleteDialog, FailDialog;
    public Text completeImg, failedImg;
    private GameObject environment;
    public Text CashText;
    VehicleNitro nitroObj;
    public GameObject FailedPOS;


    void Awake()
    {
        // Pause menu sets timeScale to 0, so the scene must force it back to 1 or a reloaded level
        // would stay frozen.
        Time.timeScale = 1;
        environment = Instantiate(Resources.Load("DOWN_HILL")) as GameObject;
    }
    void Start()
    {
        VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = false;
        int cs = PlayerPrefs.GetInt("ModeSelection");
        // Mode 0 is timed and shows the timer panel; mode 1 hides it, though the countdown still
        // runs in Update.
        if (cs == 0)
        {
            TimeText.gameObject.transform.parent.gameObject.SetActive(true);
        }
        else if (cs == 1)
        {
            TimeText.gameObject.transform.parent.gameObject.SetActive(false);
        }
        // Missing key defaults to 1, showing the first two control children; value 3 hides them,
        // matching the tilt choice stored by PauseScript.
        int cont = PlayerPrefs.GetInt("Controls", 1);
        if (cont == 1)
        {
            print("Control 1");
            Controls.transform.GetChild(0).gameObject.SetActive(true);
            Controls.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (cont == 3)
        {
            print("Control 3");
            Controls.transform.GetChild(0).gameObject.SetActive(false);
            Controls.transform.GetChild(1).gameObject.SetActive(false);
        }
        GameStart = true; GameComplete = false;

        /*here it will increase the time limit according to level */
        int cl = PlayerPrefs.GetInt("C_Level");
        levelText.text = "Level" + cl;

        // Later levels get extra time, e.g. a base of 60 becomes 70 on level 12 and 80 on level
        // 15; levels outside 11 to 20 keep the base.
        if (cl == 11 || cl == 12 || cl == 13)
        {
            LevelTime = LevelTime + 10;
        }
        if (cl == 14 || cl == 15 || cl == 16 || cl == 17 || cl == 18 || cl == 19 || cl == 20)
        {
            LevelTime = LevelTime + 20;
        }

        currentTime = LevelTime;

    }
    public void LikeClicked()
    {
        Application.OpenURL("market://details?id=com.games.examplestudio.mtb.downhill.dmbx.bicycle.racing");
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateDialouge.SetActive(false);
    }
    public void LaterClicked()
    {
        RateDialouge.SetActive(false);
    }
    /*TIMER*/
    void Update()
    {
        if (GameStart && !GameComplete)
        {
            // Counting stops once the value reaches zero or below; the last frame can leave it
            // slightly negative, and the text is not refreshed then.
            if (currentTime > 0)
            {
                currentTime -= Time.deltaTime;
                TimeText.text = ToMinuteSeconds(currentTime);
            }
        }
    }
    public void OK_Click()
    {
        pointScript.over = true;
    }
    public void ShowGameOver()
    {
        // Setting GameComplete stops the countdown immediately, before the delayed ad and dialog
        // steps.
        failedImg.enabled = true; GameComplete = true;
        Controls.SetActive(false);
        Invoke("ShowAdGameOver", 2f);
    }
    void ShowAdGameOver()
    {
        // Falls back to the interstitial script when no default ad is ready, so one ad is
        // attempted either way.
        if (Advertisement.IsReady()) Advertisement.Show();
        else FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

        Invoke("GameOverFun", 1f);
    }
    void GameOverFun()
    {
        failedImg.enabled = false;
        // Hiding the vehicle stops it during the dialog; ResetVehicle reactivates it on revive.
        FailDialog.SetActive(true); VehicleManager.SelectedCar.gameObject.SetActive(false);
    }
    public void ShowGameComplete()
    {
        print("Show Game Complete fun Call ");
        completeImg.enabled = true;
        int t_l = PlayerPrefs.GetInt("T_Levels", 1);
        int cl = PlayerPrefs.GetInt("C_Level");
        // Each win adds a fixed 500 to the stored cash, and the text shows only the award, not the
        // new total.
        int cs = PlayerPrefs.GetInt("Cash");
        print("CASHE before Complete : " + cs);
        cs = cs + 500;
        CashText.text = 500 + string.Empty;
        PlayerPrefs.SetInt("Cash", cs);
        print("CASHE After Complete : " + cs);

        // Only beating the highest unlocked level unlocks the next, so replaying an earlier level
        // never advances T_Levels.
        if (cl == t_l)
        {

            t_l = t_l + 1;
            print("NEXT LEVEL");
            PlayerPrefs.SetInt("T_Levels", t_l);
        }

        int ral = PlayerPrefs.GetInt("AlreadyRated", 0);
        int rc = PlayerPrefs.GetInt("RateCont", 0);
        // RateCont is bumped on every win, so the prompt appears on wins 1, 3, 5 and so on until
        // the player has rated.
        if ((rc % 2 == 0) && ral == 0)
        {
            RateDialouge.SetActive(true);
        }
        else
        {
            RateDialouge.SetActive(false);
        }

        rc++;
        PlayerPrefs.SetInt("RateCont", rc);

        GameComplete = true;
        Invoke("ShowAdGameComplete", 2.0f);
    }
    void ShowAdGameComplete()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("GameCompleteFun", 1f);
    }
    void GameCompleteFun()
    {
        completeImg.enabled = false;
        CompleteDialog.SetActive(true); VehicleManager.SelectedCar.gameObject.SetActive(false);
    }
    /*to manage the timer format*/
    private string ToMinuteSeconds(float time)
    {
        // Cast binds before the division, so the fraction is dropped first: 75.4 gives 1 and 15,
        // "1 : 15"; 65.9 gives "1 : 05" via the padding branch.
        int minute = (int)time / 60;
        int second = (int)time % 60;
        if (second < 10) return minute + " : " + "0" + second;
        return minute + " : " + second;
    }
    public void pausebuttonclicked()
    {
        GameObject.Find("PauseMenuSound").GetComponent<AudioSource>().Play();
        // Freezing timeScale halts physics and the countdown while the pause dialog is open.
        Time.timeScale = 0;
        print("Show unity Ad");
        PauseDialouge.SetActive(true);
        if (Advertisement.IsReady()) Advertisement.Show();
    }
    public void NitroClicked(bool status)
    {
        VehicleNitro.isNitro = status;
        print("NitrO" + status);
    }

    #region Rewarded Video
    public void ShowRewardedAd()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
            return;
        }
        // Result arrives through HandleShowResult; only a fully watched video revives the player.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                ResetVehicle();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    #endregion

    public void ResetVehicle()
    {
        print("RESET");
        // Yaw alone is taken from the checkpoint, so the vehicle lands upright even on a sloped
        // checkpoint.
        Vector3 rot = LevelsHandlerScript.lastCheckPointPosition.localEulerAngles;
        Rigidbody rg = VehicleManager.SelectedCar.GetComponent<Rigidbody>();
        rg.gameObject.SetActive(true); Controls.SetActive(true);
        rg.isKinematic = false;
        rg.MoveRotation(Quaternion.Euler(0, rot.y, 0));
        // Lifted 1.6 units above the checkpoint so the vehicle does not spawn intersecting the
        // ground.
        rg.MovePosition(LevelsHandlerScript.lastCheckPointPosition.position + Vector3.up * 1.6f);
        FindObjectOfType<pointScript>().FillTimeAgain();
        pointScript.timlimit = false;
        pointScript.over = false;

        // Timed mode grants 20 extra seconds per revive, e.g. 3 left becomes 23.
        if (PlayerPrefs.GetInt("ModeSelection") == 0) currentTime = currentTime + 20;
        GameComplete = false;
        // Cleared so momentum from the crash does not carry into the revived run.
        rg.velocity = Vector3.zero;
        rg.angularVelocity = Vector3.zero;

    }
    

}
