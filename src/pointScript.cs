/*
 * Decides how a round ends for the player car. Trigger contacts collect checkpoints and finish the
 * level, while a timeout or a hurdle hit ends the round. OnEnable caches the sound sources and the
 * level and gameplay objects, and resets the static over and timlimit flags that other scripts can
 * read. A timed-mode timeout plays the lose sound, shows the stunt-failed dialog and starts the
 * videoBar countdown. When the bar fills, GameOverCall shows the game-over screen, but only if
 * over is still set. FillTimeAgain empties the bar to restart that countdown.
 */
using UnityEngine;

public class pointScript : MonoBehaviour {

	AudioSource checkPointSound;
	AudioSource winSound;
	AudioSource loseSound;
	int nextPoint;

   public	static bool over;

	LevelsHandlerScript lv;
	GamePlayScript gm;


	public GameObject StuntFailedDialouge;
	public UnityEngine.UI.Image videoBar;
	public static bool timlimit;
	public GameObject VideoBTN;



	void OnEnable(){

		lv = FindObjectOfType<LevelsHandlerScript> ();
		gm = FindObjectOfType<GamePlayScript> ();


		checkPointSound = GameObject.Find ("checkPointSoundEffect").GetComponent<AudioSource> ();
		winSound = GameObject.Find ("winerSoundEffect").GetComponent<AudioSource>();
		loseSound = GameObject.Find ("LoseAudioEffect").GetComponent<AudioSource>();
		nextPoint = 0;
		// These flags are static, so they outlive the round and must be cleared here, or a failed
		// round would stop the next one from reaching the finish.
		over = false;
		timlimit = false;
	}



	// Update is called once per frame
	void Update () {
		// In timed mode, time running out during the round fails the stunt.
		if (PlayerPrefs.GetInt ("ModeSelection") == 0 && GamePlayScript.currentTime <= 0 && GamePlayScript.GameStart && !GamePlayScript.GameComplete) {
			GameOVER ();
		}
		// The continue offer lasts while videoBar fills over 5 s, then it is game over.
		if (timlimit) {
			videoBar.fillAmount += Time.deltaTime / 5;
			if (videoBar.fillAmount >= 1) {
				timlimit = false;
				GameOverCall ();
			}
		}
	}


	public void FillTimeAgain()
	{
		videoBar.fillAmount = 0;

	}



	void OnTriggerEnter(Collider other)
	{ 

        if(other.gameObject.tag == "CheckPoint")
        {
            other.gameObject.SetActive(false);
            LevelsHandlerScript.point ++;
            lv.EnableNextPoint();
            checkPointSound.Play ();
        }



        // Once the round has failed, reaching the finish no longer counts, though checkpoints
        // above are still collected.
        if (over == false)
        {

            if (other.gameObject.tag == "finalpos")
            {
                winSound.Play();
                other.gameObject.transform.GetChild(0).gameObject.SetActive(true);

                VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = true;

                FindObjectOfType<GamePlayScript>().ShowGameComplete();




            }



            
        }


     

    }
   

 


    void GameOVER()
    {

        over = true;
        timlimit = true;
        loseSound.Play();

        ShowStuntDialouge();

        GamePlayScript.GameComplete = true;
        // The car keeps moving for 1.5 s before its Rigidbody is frozen.
        Invoke("STOP_CAR",1.5f);


    }

    void STOP_CAR()
    {
        VehicleManager.SelectedCar.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void ShowStuntDialouge()
    {
        StuntFailedDialouge.SetActive(true);
        print("Show failed Stunt");
    }





    void GameOverCall()
    {
        print("Game OVER Called");
        if (over == true)
        {
          

            FindObjectOfType<GamePlayScript>().ShowGameOver();
            over = false;
        }
    }

	void OnCollisionEnter(Collision col)
    {
		// A hurdle hit leaves timlimit unset, so there is no continue offer and the game-over
		// screen shows at once.
		if (col.gameObject.tag == "hurdle" && !over) {

            over = true;

            FindObjectOfType<GamePlayScript>().ShowGameOver();


        }

    }



}
