/*
 * Runs the main menu: it starts the ad services, shows a splash and logo briefly, shows the
 * privacy dialog on first launch only, and switches the garage, exit and rating panels. Back key
 * and exit both show the exit dialog along with an ad, preferring Unity Ads and otherwise a cached
 * interstitial.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScript : MonoBehaviour
{
    public GameObject ExitDialouge, RateDialouge, GarageDialouge, MainmenuButtons, LOGO, privacyDial;
    public static string Purchase_Id = ".unlockall";
    void Awake()
    {
        // Caching here in Awake lets ShowExitdialouge display an interstitial without waiting for
        // a load.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
        StartApp.StartAppWrapper.init();

    }
    public void privacyLink()
    {
        Application.OpenURL("http://examplestudio.example/2018/05/privacy-policy.html");
    }
    void Start()
    {
        StartApp.StartAppWrapper.showSplash();
        Invoke("HideLOGO", 2f);
        // Key "g" reads 0 until it is set, so the privacy dialog appears only on the very first
        // menu visit.
        if (PlayerPrefs.GetInt("g") == 0)
        {
            PlayerPrefs.SetInt("g", 1);
            privacyDial.SetActive(true);
        }
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = 1;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }
    void Update()
    {
        // Each press of Escape (the Android back button) reopens the exit dialog and tries another
        // ad.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitdialouge();
        }
    }
    void HideLOGO()
    {
        LOGO.SetActive(false);
    }
    public void OpebGarageClicked()
    {
        GarageDialouge.SetActive(true);
        MainmenuButtons.SetActive(false);
    }
    public void CloseGarageClicked()
    {
        GarageDialouge.SetActive(false);
        MainmenuButtons.SetActive(true);
    }
    public void PlayClicked()
    {
        Application.LoadLevel("LevelSelection");
    }
    public void ConfirmExit()
    {
        Application.Quit();
    }
    public void CancleExit()
    {
        ExitDialouge.SetActive(false);
    }
    public void ShowExitdialouge()
    {
        ExitDialouge.SetActive(true);
        if (Advertisement.IsReady()) Advertisement.Show();
        else ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
    }
    public void RateUSClicked()
    {
        Application.OpenURL("market://details?id=com.games.examplestudio.mtb.downhill.dmbx.bicycle.racing");
        // Same flag GamePlayScript checks, so rating here also stops the in-game rate prompt.
        PlayerPrefs.SetInt("AlreadyRated", 1);
    }
    public void MoreAPPSClicked()
    {
        Application.OpenURL("market://search?q=Example Studio");

    }
    public void fb_Click()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }
}
