/*
 * Runs the in-level HUD. It picks the mobile controller on phones, turns music and sound on from
 * saved settings, and handles the pause, resume, restart and menu buttons. Each frame
 * GameCalculation checks gamecomplete and gameOver, which are set from outside. The first time
 * either is true, it saves the outcome under "GameOver" and loads the "Game Over" scene.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public static UIManager instance;

	public GameObject pauseMenu;
	public GameObject loading, gameComplete, gameFailed,exitpanel;
	public GameObject sideCamera;

    public CanvasGroup controls;
    [HideInInspector]
	public bool isPause;
	[HideInInspector]
	public bool gameOver = false;
	[HideInInspector]
	public bool gamecomplete = false;
	[HideInInspector]
	private int levelNum;
	public AudioSource soundSource, musicSource;
	bool isExit;
    public int flag = 0;
    public bool Nos;


    void Awake ()
	{
		instance = this;
		
		// If Platform is Android Or iOS
		if(Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android )
		{
			RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
		}
	}

	void Start ()
	{
		// A missing key reads as 0, which means on; any other value turns the source off. Sound
		// below works the same way.
		if(PlayerPrefs.GetInt("Music", 0) == 0)
		{
			musicSource.gameObject.SetActive(true);
		}
		else
		{
			musicSource.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			soundSource.gameObject.SetActive(true);
		}
		else
		{
			soundSource.gameObject.SetActive(false);
		}
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1.0f;
	}

	void Update () {
		GameCalculation ();
	}

	public void GameCalculation()
	{
        // Completion counts only while gameOver is false. flag makes the save and the scene load
        // happen once although this runs every frame. A crash also zeroes "Earning".
        if (gamecomplete && !gameOver)
        {
            if (flag == 0)
            {
                flag++;
                PlayerPrefs.SetString("GameOver", "LevelComplete");
                loading.SetActive(true);
                loading.GetComponent<LoadingManager>().LoadLevel("Game Over");
            }
        }
        else
        {
            if (gameOver)
            {
                if (flag == 0)
                {
                    flag++;
                    PlayerPrefs.SetInt("Earning", 0);
                    PlayerPrefs.SetString("GameOver", "Crash");
                    loading.SetActive(true);
                    loading.GetComponent<LoadingManager>().LoadLevel("Game Over");
                }
            }
        }
        
	}
	//When Pause button is clicked
	public void pauseFunction()
	{
		isPause = true;
		pauseMenu.SetActive (true);
		// Time is slowed to 0.001 rather than stopped; ResumeFun and RestartFun set it back to 1.
		Time.timeScale = 0.001f;
        AdsLoader.instance.PauseMenuAds();
	}
	//when failed display Failed panel
	public void FailedFunction()
	{
		gameFailed.SetActive (true);
		Time.timeScale = 0.001f;
	}
	//When the player press Main menu buton ion the pause menu
	public void MenuFun()
	{
		loading.SetActive(true);
		loading.GetComponent<LoadingManager>().LoadLevel("Truck Selection");
        AdsLoader.instance.Pause_HomeAds();
    }
	//When the player Tap Restart button in pause menu to restart the current level
	public void RestartFun()
	{
       
        loading.SetActive(true);
		loading.GetComponent<LoadingManager>().LoadLevel("Game Play");
		Time.timeScale = 1;
        AdsLoader.instance.Pause_RestartAds();
    }
	//When the play taps the resume button in the pause menu
	public void ResumeFun()
	{
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
		AudioListener.volume = 1.0f;
		isPause = false;
	}

	void Wait()
	{
		gameOver = true;
	}


	public void Yes()
	{
        loading.SetActive(true);
        loading.GetComponent<LoadingManager>().LoadLevel("Truck Selection");
        AdsLoader.instance.Pause_HomeAds();
    }

	public void No()
	{
		// Closing the exit panel also restores normal time.
		Time.timeScale = 1;
		exitpanel.SetActive (false);
		isExit = false;
	}

    /// <summary>
    /// NosDown sets Nos and NosUp clears it, so Nos stays true between the two calls.
    /// </summary>
    public void NosUp()
    {
        Nos = false;
    }

    public void NosDown()
    {
        Nos = true;
    }

}
