/*
 * Drives the main menu scene: browsing and buying vehicles, picking a level, starting play and
 * closing panels with Escape. Progress lives in PlayerPrefs. "UnlockedLevel" and "TotalEarning"
 * are read here, and each "VehicleN" flag records whether car index N-1 is owned. "Level",
 * "Vehicle" and "templevel" carry the player's choice into the next scene. Awake and Start set up
 * the level count and the first car. Update then redraws the cash labels, arrow buttons and lock
 * state every frame, and fills in the level buttons once when LevelSelection first shows. LeftFun
 * and RightFun move activeObjectIdx, which SetLocks, UnlockVehicle, Play and sELECT all read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ToastPlugin;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class MainMenuScript : MonoBehaviour {

	public GameObject settingsPanel,exitPanel,privacyPolicyPanel,loading;
	public GameObject spawnPoint,tempobj,novideo,freeCashpanel;

    /// <summary>
    /// Update's Escape handling picks its branch from these three overlay flags.
    /// </summary>
    bool isExit, isPrivacyPolicy,isSettingsPanel;
    public Button[] levelsHolder;
    /// <summary>
    /// unlockLevelNum is the highest level the player may enter, read in Awake and used as a
    /// 1-based count.
    /// </summary>
    int unlockLevelNum, levelNumber;
    public TypeWriterEffects TWE;
    /// <summary>
    /// Rewritten every frame by SetLocks: true while the car at activeObjectIdx is not owned, which
    /// makes Play refuse to store a level.
    /// </summary>
    bool isLocked = false;
    public Text totalEarningTxt,totalEarningTxt1,totalEarningTxt2,totalEarningTxt3;
    /// <summary>
    /// Shared index into carList, car_Specs, car_Price, vehiclesPrices and the children of
    /// spawnPoint, so entry i of each must belong to the same car.
    /// </summary>
    int activeObjectIdx = 0;
    public Button rightButton, leftButton,buyBtn;
    public GameObject SlectBtn;
    public GameObject[] carList;
    public GameObject[] car_Specs;
    public GameObject[] car_Price;
    public int [] vehiclesPrices;
    public GameObject lockButton,insuficientCash;
    public GameObject garage;
    public TypeWriterEffects twe;
    public GameObject SelectBtn, LevelSelection;
    /// <summary>
    /// Stays 0 until LevelSelection is first active, so UnlockLevels runs once per scene load.
    /// </summary>
    public int Flags;

    void Awake()
	{
		Time.timeScale = 1.0f;
		// Reset on every menu load so sELECT does not reuse a level chosen on an earlier visit.
		PlayerPrefs.SetInt ("templevel", 0);

		Instantiate (garage);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        // A missing key reads as 0, so the privacy panel keeps appearing until one of the dismiss
        // paths writes FirstTime = 1.
        if (PlayerPrefs.GetInt ("FirstTime", 0) == 0) {
			privacyPolicyPanel.SetActive (true);
			isPrivacyPolicy = true;
		} else {
			privacyPolicyPanel.SetActive (false);
		}

		// A new player has no key, which reads as 0, so level 1 is stored as unlocked. From then
		// on unlockLevelNum is at least 1, which UnlockLevels needs in order to index
		// levelsHolder[unlockLevelNum - 1].
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}
	}

	void Start ()
	{
        Flags = 0;
        levelNumber = 1;
		isExit = false;
		isSettingsPanel = false;

        isSettingsPanel = false;
        // Car index 0 is marked owned on every start, so SetLocks shows it unlocked and
        // UnlockVehicle has no branch for it.
        PlayerPrefs.SetInt("Vehicle1", 1);
        // Spawns a copy of the current car at the matching child of spawnPoint; LeftFun and
        // RightFun destroy this copy and replace it.
        tempobj = Instantiate(carList[activeObjectIdx], spawnPoint.transform.GetChild(activeObjectIdx).position, spawnPoint.transform.GetChild(activeObjectIdx).rotation);
        tempobj.SetActive(true);
    }

    void Update ()
	{
        
        // The same total goes to four labels every frame, so a purchase in UnlockVehicle shows at
        // once.
        totalEarningTxt.text = "XP " + PlayerPrefs.GetInt("TotalEarning").ToString();
        totalEarningTxt1.text = "XP " + PlayerPrefs.GetInt("TotalEarning").ToString();
        totalEarningTxt2.text = "XP " + PlayerPrefs.GetInt("TotalEarning").ToString();
        totalEarningTxt3.text = "XP " + PlayerPrefs.GetInt("TotalEarning").ToString();
        // Arrow buttons and lock state are recomputed every frame from activeObjectIdx, not only
        // when it changes.
        SetLeftRightButtons(activeObjectIdx, 0, carList.Length-1);
        SetLocks();
        if (LevelSelection.activeInHierarchy)
        {
            if (Flags == 0)
            {
                Flags++;
                UnlockLevels(unlockLevelNum);
            }
            
        }
        // Each Escape press closes the one overlay whose flag is set, or opens the exit panel when
        // no flag is set. If two flags are set together, no branch matches and Escape does
        // nothing.
        if (Input.GetKeyDown (KeyCode.Escape) && isExit == true && isSettingsPanel == false && isPrivacyPolicy == false)
		{
			isExit = false;
			exitPanel.SetActive (false);

		}
        else if (Input.GetKeyDown(KeyCode.Escape) && isExit == false && isSettingsPanel == false && isPrivacyPolicy == false)
        {
            isExit = true;
            exitPanel.SetActive(true);

        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isExit == false && isSettingsPanel == true && isPrivacyPolicy == false)
        {
            isSettingsPanel = false;
            settingsPanel.SetActive(false);

        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isExit == false && isSettingsPanel == false && isPrivacyPolicy == true )
        {
            isPrivacyPolicy = false;
            privacyPolicyPanel.SetActive(false);
            // Closing the privacy panel with Escape also counts as accepting it, so it stays
            // hidden on later launches.
            PlayerPrefs.SetInt("FirstTime", 1);
        }
    }

    /// <summary>
    /// Makes the first num level buttons clickable by hiding their children 1 and 2, then
    /// highlights the newest one. Example: num = 3 opens buttons 0 to 2, and button 2 gets child 2
    /// shown, BubbleFast enabled and description 2 typed out.
    /// </summary>
    void UnlockLevels(int num)
    {
        for(int i=0; i < num;i++)
        {
            levelsHolder[i].transform.GetChild(1).gameObject.SetActive(false);
            levelsHolder[i].transform.GetChild(2).gameObject.SetActive(false);
            levelsHolder[i].interactable = true;
        }

        // Child 2 was hidden by the loop above and is shown again only on the newest level; Play
        // moves this highlight later.
        levelsHolder[unlockLevelNum-1].transform.GetChild(2).gameObject.SetActive(true);
        levelsHolder[unlockLevelNum-1].GetComponent<BubbleFast>().enabled  = true;
        twe.StartText(unlockLevelNum-1);

        // Stores the current car and presets templevel to the newest level, so pressing select
        // without tapping a level starts that one.
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("Vehicle",activeObjectIdx);
        PlayerPrefs.SetInt("templevel", unlockLevelNum);

    }

    /// <summary>
    /// levelNum is 1-based and matches levelsHolder[levelNum - 1] and description levelNum - 1.
    /// </summary>
    public void Play(int levelNum)
    {
        // Select is enabled only for unlocked levels. A locked level types description 10 instead,
        // so LevelsDescription needs at least 11 entries.
        if(unlockLevelNum  >= levelNum)
        {
            SelectBtn.GetComponent<Button>().interactable = true;
        }
        else
        {
            SelectBtn.GetComponent<Button>().interactable = false;
            twe.StartText(10);
        }
        // isLocked reflects the car in view. An owned car stores the level and the vehicle. An
        // unowned car disables Select and flashes insuficientCash, which OKFun hides after 2.5
        // seconds even when time is scaled.
        if(!isLocked)
        {
        if (unlockLevelNum >= levelNum)
        {
            twe.StartText(levelNum - 1);

            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Vehicle", activeObjectIdx);
                PlayerPrefs.SetInt("Level", levelNum);
            }
        }
        else
        {
            SelectBtn.GetComponent<Button>().interactable = false;
            insuficientCash.SetActive(true);
            iTween.PunchScale(insuficientCash, iTween.Hash("x", 1.5f, "y", 1.5f));
            LeanTween.delayedCall(2.5f, OKFun).setIgnoreTimeScale(true);
        }
        
        // Leaves the highlight on the tapped button alone. Example: levelNum = 4 enables
        // BubbleFast and child 2 on levelsHolder[3] and turns both off on every other button.
        for (int i = 0; i < levelsHolder.Length; i++)
        {
            if (i == levelNum - 1)
            {
                levelsHolder[i].GetComponent<BubbleFast>().enabled = true;
                levelsHolder[i].transform.GetChild(2).gameObject.SetActive(true);

            }
            else
            {
                levelsHolder[i].GetComponent<BubbleFast>().enabled = false;
                levelsHolder[i].transform.GetChild(2).gameObject.SetActive(false);

            }
        }
        // Written whatever the checks above decided, so sELECT uses this level if it runs next.
        PlayerPrefs.SetInt("templevel", levelNum);
    }

    /// <summary>
    /// Starts loading the gameplay scene and records the chosen car and level. templevel is nonzero
    /// once Play or UnlockLevels has run in this visit.
    /// </summary>
    public void sELECT()
    {
            loading.SetActive(true);
            loading.GetComponent<LoadingManager>().LoadLevel("Game Play");


            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Vehicle", activeObjectIdx);
            // Zero means no level was picked in this visit, so it falls back to the highest
            // unlocked.
            if (PlayerPrefs.GetInt("templevel") == 0)
            {
                PlayerPrefs.SetInt("templevel", unlockLevelNum);
            }
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("templevel"));

    }

    /// <summary>
    /// Steps back one car, wrapping from 0 to the last index. It shows only that car's model, price
    /// and specs, then respawns its copy at the matching spawn point. The loop runs to
    /// car_Price.Length, so car_Specs and carList must be at least that long.
    /// </summary>
    public void LeftFun()
    {
        activeObjectIdx--;
        if (activeObjectIdx < 0)
        {
            activeObjectIdx = carList.Length - 1;
        }
        for(int i=0;i<car_Price.Length;i++)
        {
            car_Price[i].SetActive(false);
            car_Specs[i].SetActive(false);
            carList[i].SetActive(false);
        }
        carList[activeObjectIdx].SetActive(true);
        car_Price[activeObjectIdx].SetActive(true);
        car_Specs[activeObjectIdx].SetActive(true);
        Destroy(tempobj);
        tempobj = Instantiate(carList[activeObjectIdx], spawnPoint.transform.GetChild(activeObjectIdx).position, spawnPoint.transform.GetChild(activeObjectIdx).rotation);
    }

    // Calls when Right Button Clicked
    public void RightFun()
    {
        // Works like LeftFun, but steps forward and wraps from the last index to 0. Example: with
        // 8 cars, index 7 goes to 0.
        activeObjectIdx++;
        if (activeObjectIdx >= carList.Length)
        {
            activeObjectIdx = 0;
        }
        for (int i = 0; i < car_Price.Length; i++)
        {
            car_Price[i].SetActive(false);
            car_Specs[i].SetActive(false);
            carList[i].SetActive(false);
        }
        carList[activeObjectIdx].SetActive(true);
        car_Price[activeObjectIdx].SetActive(true);
        car_Specs[activeObjectIdx].SetActive(true);
        Destroy(tempobj);
        tempobj = Instantiate(carList[activeObjectIdx], spawnPoint.transform.GetChild(activeObjectIdx).position, spawnPoint.transform.GetChild(activeObjectIdx).rotation);
    }

    // To disable the left or right buttons at corner objects
    void SetLeftRightButtons(int number, int min, int max)
    {
        // With 8 cars (max 7), index 0 disables left, 7 disables right, and any other index
        // enables both. With a single car, min and max are both 0, so the last check wins and left
        // stays enabled.
        if (number != min && number != max)
        {
            rightButton.interactable = true;
            leftButton.interactable = true;
        }
        if (number == min)
        {
            leftButton.interactable = false;
            rightButton.interactable = true;
        }
        if (number == max)
        {
            rightButton.interactable = false;
            leftButton.interactable = true;
        }
    }

    public void OKFun()
    {
        insuficientCash.SetActive(false);
    }

    public void UnlockVehicle()
    {

        // Buys the car in view when its VehicleN flag is 0 and TotalEarning covers
        // vehiclesPrices[activeObjectIdx]: the price is deducted and the flag set to 1. Example:
        // 5000 earned and a price of 3000 at index 2 leave 2000 and set Vehicle3 = 1. Index 0, an
        // owned car and too little cash all fall to the final branch.
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("Vehicle2") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle2", 1);
        }
        else if (activeObjectIdx == 2 && PlayerPrefs.GetInt("Vehicle3") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle3", 1);
        }
        else if (activeObjectIdx == 3 && PlayerPrefs.GetInt("Vehicle4") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle4", 1);
        }
        else if (activeObjectIdx == 4 && PlayerPrefs.GetInt("Vehicle5") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle5", 1);
        }
        else if (activeObjectIdx == 5 && PlayerPrefs.GetInt("Vehicle6") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle6", 1);
        }
        else if (activeObjectIdx == 6 && PlayerPrefs.GetInt("Vehicle7") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle7", 1);
        }
        else if (activeObjectIdx == 7 && PlayerPrefs.GetInt("Vehicle8") == 0 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx])
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle8", 1);
        }
		else
		{
			// Shows the warning with a punch-scale tween and hides it through OKFun after 2.5 real
			// seconds.
			insuficientCash.SetActive(true);
			iTween.PunchScale(insuficientCash, iTween.Hash("x", 1.5f, "y", 1.5f));
			LeanTween.delayedCall(2.5f, OKFun).setIgnoreTimeScale(true);
		}

    }

    void SetLocks()
    {
        // Maps the car in view to its VehicleN key (index + 1). A value of 0 means unowned, which
        // enables Buy, hides Select, shows the lock and sets isLocked. Indices above 7 match no
        // branch and keep the previous state.
        if (activeObjectIdx == 0)
        {
            if (PlayerPrefs.GetInt("Vehicle1") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 1)
        {
            if (PlayerPrefs.GetInt("Vehicle2") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 2)
        {
            if (PlayerPrefs.GetInt("Vehicle3") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 3)
        {
            if (PlayerPrefs.GetInt("Vehicle4") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 4)
        {
            if (PlayerPrefs.GetInt("Vehicle5") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 5)
        {
            if (PlayerPrefs.GetInt("Vehicle6") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 6)
        {
            if (PlayerPrefs.GetInt("Vehicle7") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
        else if (activeObjectIdx == 7)
        {
            if (PlayerPrefs.GetInt("Vehicle8") == 0)
            {
                buyBtn.interactable = true;
                SlectBtn.SetActive(false);
                isLocked = true;
                lockButton.SetActive(true);
            }
            else
            {
                buyBtn.interactable = false;
                SlectBtn.SetActive(true);
                isLocked = false;
                lockButton.SetActive(false);
            }
        }
    }

    public void MoreApps() {
		Application.OpenURL ("https://apps.example/store/dev");
	}

	public void RateUs()
	{
		// Opens the store listing for this app's own identifier through the market: scheme.
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}
	public void PrivacyPolicy(string pp)
	{
        // Following the policy link also sets FirstTime, so Awake will not show the privacy panel
        // next time.
        isPrivacyPolicy = false;
        Application.OpenURL (pp);
        PlayerPrefs.SetInt("FirstTime", 1);
    }
	
	public void SettignsPanelTrue()
	{
		// These setters change only the flags read by Update's Escape handling, not the panels
		// themselves.
		isSettingsPanel = true;
	}
	
	public void ExitFun()
	{
		isExit = true;
	}
	
	public void YesExit()
	{
		Application.Quit ();
	}
	
	public void NoQuit()
	{
		isExit = false;
	}
	public void SettignsPanelFalse()
	{
		isSettingsPanel = false;
	}

	public void RewardedVideo()
	{
		PlayerPrefs.SetInt ("UnlockWeapon", 1);
	}



    public void PrivacyPolicyShowPanel()
    {
        isPrivacyPolicy = true;
    }
    public void PrivacyPolicyHidePanel()
    {
        isPrivacyPolicy = false;
        PlayerPrefs.SetInt("FirstTime", 1);
    }

    public void FreeCash()
    {
        // With no network a toast is shown and the panel stays open; otherwise the panel closes
        // and the request goes to AdsLoader.
        if( Application.internetReachability  == NetworkReachability.NotReachable )
        {
            ToastHelper.ShowToast("Internet Issue", false);
        
        }
        else
        {
            freeCashpanel.SetActive(false);
            AdsLoader.instance.FreeCash();
        }
       
    }

    public void Purchase(string id)
    {
        // Passes the product id unchanged to PurchasingScript.Instance.
        PurchasingScript.Instance.BuyProductID(id);
    }
    public void MoreGameLink()
    {
        Application.OpenURL("https://apps.example/store/dev");
    }


    public void adsClick()
    {

       AdsLoader.instance.MainMenu_Ads();
    }
}
