/*
 * Handles the in-game pause menu: it shows the stored control choice as tick marks, freezes and
 * unfreezes time, restarts or leaves the level, and writes the chosen control scheme. Values 1
 * (buttons) and 3 (tilt) are the ones GamePlayScript reads when a level starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseScript : MonoBehaviour
{
    public GameObject Pausedialouge;
    public GameObject ButtonsTick, TiltTick, Buttonss1, Buttonss2;
    public static bool gamePaused;
    void Start()
    {
        gamePaused = false;
        // No default here, so a missing key reads 0, no branch runs, and both ticks keep their
        // scene state.
        int cont = PlayerPrefs.GetInt("Controls");
        if (cont == 2)
        {
            print("Control 2");
            ButtonsTick.SetActive(false); TiltTick.SetActive(false);
        }
        else if (cont == 1)
        {
            print("Control 1");
            TiltTick.SetActive(false); ButtonsTick.SetActive(true);
        }
        else if (cont == 3)
        {
            print("Control 3");
            ButtonsTick.SetActive(false); TiltTick.SetActive(true);
        }

    }


    private void ShowPauseDialouge()
    {
        Pausedialouge.SetActive(true);
        Time.timeScale = 0;
    }
    private void HidePauseDialouge()
    {
        Pausedialouge.SetActive(false);
        Time.timeScale = 1;
    }
    public void RestartGame()
    {
        // Time is reset as well, since a paused scene reloads with timeScale still at 0.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1; gamePaused = false;
        HidePauseDialouge();
    }
    public void GoToHome()
    {
        gamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void ResumeGame()
    {
        gamePaused = false;
        Time.timeScale = 1;
        HidePauseDialouge();
    }
    public void SelectTilt()
    {
        PlayerPrefs.SetInt("Controls", 3);
        // Hides the on-screen buttons at once, and the stored 3 also keeps them hidden on later
        // levels.
        Buttonss1.SetActive(false); Buttonss2.SetActive(false);
        ButtonsTick.SetActive(false); TiltTick.SetActive(true);
    }
    public void ButtonOption()
    {
        PlayerPrefs.SetInt("Controls", 1);
        Buttonss1.SetActive(true); Buttonss2.SetActive(true);
        ButtonsTick.SetActive(true); TiltTick.SetActive(false);
    }






}
