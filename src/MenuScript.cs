/*
 * Runs the main menu scene: a first-run privacy prompt, the level-select pages, a garage for
 * browsing and buying cars, options for graphics quality, controls and audio, and panels for
 * rating, exiting and rewarded-video cash. All lasting state is kept in PlayerPrefs. That state is
 * the "Cash" balance, per-car ownership keyed by each car prefab's name, the "CarSelected" and
 * "SetCar" car choice, per-level "locked" flags, and the "LevelNumber" that the gameplay scene
 * reads. In the garage, carNum, counter and the static Gari preview move together as the arrows
 * are pressed. Start must run before any level button or back button is used, because it finds the
 * AdsCallerManager that those handlers call to hide the banner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Threading;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Filled by BuyCarFunction from priceText, so a purchase costs whatever price RightBtn,
    /// LeftBtn or GarageFunction last wrote into that text.
    /// </summary>
    int price;
    /// <summary>
    /// Index into Cars of the car being previewed; RightBtn and LeftBtn keep it between 0 and
    /// Cars.Length - 1.
    /// </summary>
    int carNum;


    public AudioClip clickSound;

    public Camera mainCam;

    public GameObject rateUsPanel;

    public GameObject TopBar;
    public GameObject MenuPanel;
    public GameObject OptionsPanel;
    public GameObject GaragePanel;
    public GameObject LoadingPanel;
    public GameObject exitPanel;
    public GameObject privacyPanel;
    public GameObject Levels1_5Panel;
    public GameObject Levels6_10Panel;
    public GameObject Levels11_15Panel;
    public GameObject BgPanel;

    /// <summary>
    /// Car prefabs whose names double as PlayerPrefs keys: 1 means owned, and 0 or a missing key
    /// means not owned.
    /// </summary>
    public GameObject[] Cars;
    /// <summary>
    /// LockedImg[i] pairs with LevelsBtns[i + 1], so LevelsBtns needs at least one more entry than
    /// LockedImg. LevelsBtns[0] is never locked here.
    /// </summary>
    public GameObject[] LockedImg;
    public GameObject[] LevelsBtns;
    
    public Text cashText;
    public Text priceText;
    public Text alreadyRatedText;

    public Button buyCarBtn;
    public Button selectCarBtn;
    public Button NaviBtn;
    public Button TiltBtn;
    public Button SteerBtn;
    public Button SoundBtn;
    public Button MusicBtn;
    public Sprite soundOff;
    public Sprite soundOn;
    public Sprite musicOff;
    public Sprite musicOn;
    public AudioSource bgMusic;
    public AudioSource sourceAudio;
    public GameObject CarInstantiatePoint;
    /// <summary>
    /// Price step for the garage: 0 is the free first car, and RightBtn and LeftBtn map 1 to 5 onto
    /// rising prices.
    /// </summary>
    int counter = 0;
    public GameObject Lockimage;
    /// <summary>
    /// Static so the one spawned preview car can be reached and destroyed by DestroyAllCars from
    /// any browse or exit path.
    /// </summary>
    public static GameObject Gari;
    /// <summary>
    /// levelPage is 0, 1 or 2 for the three level panels; Play_Game resets it to 0.
    /// </summary>
    int c;int  levelPage;

    public Button LowQualityBtn;
    public Button MediumQualityBtn;
    public Button HighQualityBtn;
    bool park;
    bool offroad;
    bool construction;
    /// <summary>
    /// Set once in Start; the level buttons call HideBanner on it before the gameplay scene loads.
    /// </summary>
    AdsCallerManager AdCallerScriptComboObj;
    void Start()
    {
        #region
        // GetInt returns 0 for a missing key, so on first launch the privacy panel shows instead
        // of the menu until Accept stores 1.
        if (PlayerPrefs.GetInt("Gameload") == 0)
        {
            privacyPanel.SetActive(true);
        }
        else
        {
            MenuPanel.SetActive(true);
            TopBar.SetActive(true);
        }
        #endregion

        #region
        // Stops the device screen from dimming or locking while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        print(PlayerPrefs.GetInt("LevelNumber"));
        print("Locked Key Val" + PlayerPrefs.GetInt("locked"));
        park = false;
        offroad = false;
        construction = false;
        park = false;
        #endregion
        // The first car is marked owned on every start, so there is always one car that can be
        // selected.
        PlayerPrefs.SetInt(Cars[0].name, 1);
        #region lock levels initially
        // The "Lock" flag makes this block run once per install. The loop below then sets every
        // level button again from saved progress on every start.
        if (PlayerPrefs.GetInt("Lock")==0)
        {
            print("IN Loop");
            PlayerPrefs.SetInt("Lock", 1);
            for (int i = 0; i < LockedImg.Length; i++)
            {
                LevelsBtns[i + 1].GetComponent<Button>().interactable = false;
                LockedImg[i].SetActive(true);
            }
        }
        #endregion
        #region lock levels according to player progress
        // Level button i + 1 opens only when "locked" + i holds exactly 2; any other value,
        // including a missing key, keeps it locked. For example, locked0 == 2 enables
        // LevelsBtns[1].
        for (int i = 0; i < LockedImg.Length; i++)
        {
            if (PlayerPrefs.GetInt("locked" + i) == 2)
            {
                LockedImg[i].SetActive(false);
                LevelsBtns[i + 1].GetComponent<Button>().interactable = true;
            }
            else
            {
                LevelsBtns[i + 1].GetComponent<Button>().interactable = false;
                LockedImg[i].SetActive(true);
            }
        }
        #endregion

        PlayerPrefs.SetInt(Cars[0].name, 1);
        // Sets the LoadAdCallDB flag to 1 each time the menu starts.
        PlayerPrefs.SetInt("LoadAdCallDB", 1);
        // FindObjectOfType returns an active AdsCallerManager in the loaded scenes; one must
        // exist, or this call and every level button's HideBanner fail.
        AdCallerScriptComboObj = FindObjectOfType<AdsCallerManager>();
        AdCallerScriptComboObj.RequestBanner();
    }

    void Update()
    {
        
        // Reads Cash every frame, so purchases and video rewards show up without any handler
        // touching cashText.
        cashText.text = PlayerPrefs.GetInt("Cash").ToString();

    }

    

    /// <summary>
    /// Privacy panel button: storing Gameload = 1 makes every later Start open the menu directly.
    /// </summary>
    public void Accept()
    {
        playClickSound();
        privacyPanel.SetActive(false);
        MenuPanel.SetActive(true);
        TopBar.SetActive(true);
        PlayerPrefs.SetInt("Gameload", 1);
    }

    /// <summary>
    /// Turns off the garage camera behaviour, returns to the menu and drops the preview. Only
    /// selectCarBtn, which the browse handlers show just for owned cars, leads here.
    /// </summary>
    public void SelectCarFunction()
    {
       
       
        playClickSound();
        mainCam.GetComponent<CameraBehaviour>().enabled = false;
        // Copies CarSelected into SetCar for values 0 to 9; any other value leaves SetCar as it
        // was.
        if (PlayerPrefs.GetInt("CarSelected") == 0){
            PlayerPrefs.SetInt("SetCar", 0);

        }
        if (PlayerPrefs.GetInt("CarSelected") == 1) {
            PlayerPrefs.SetInt("SetCar", 1);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 2) {
            PlayerPrefs.SetInt("SetCar", 2);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 3) {
            PlayerPrefs.SetInt("SetCar", 3);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 4)
        {
            PlayerPrefs.SetInt("SetCar", 4);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 5)
        {
            PlayerPrefs.SetInt("SetCar", 5);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 6)
        {
            PlayerPrefs.SetInt("SetCar", 6);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 7)
        {
            PlayerPrefs.SetInt("SetCar", 7);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 8)
        {
            PlayerPrefs.SetInt("SetCar", 8);
        }
        if (PlayerPrefs.GetInt("CarSelected") == 9)
        {
            PlayerPrefs.SetInt("SetCar", 9);
        }
        GaragePanel.SetActive(false);
        MenuPanel.SetActive(true);
        // Invoke looks up the method by its name string, so renaming PlayTransition would stop
        // BgPanel from coming back without a compile error.
        Invoke("PlayTransition", 0.5f);

        print("car Selected having id is " + PlayerPrefs.GetInt("SetCar"));
        DestroyAllCars();
    }

    /// <summary>
    /// Opens the first level page and resets levelPage, so the level arrows always start counting
    /// from page 0.
    /// </summary>
    public void Play_Game()
    {
        playClickSound();
        MenuPanel.SetActive(false);
        Levels1_5Panel.SetActive(true);
        levelPage = 0;

    }
    /// <summary>
    /// Deducts the displayed price if Cash covers it, then swaps Buy for Select and records
    /// ownership. For example, with Cash 2000 and price 1500, Cash becomes 500 and the car is
    /// owned; with Cash 1000, only a log line is printed.
    /// </summary>
    public void BuyCarFunction(){
        playClickSound();  
		int.TryParse(priceText.text,out price);      
		if(price > PlayerPrefs.GetInt("Cash"))
			{
				print("Not Enough Amount");

			}
			else
			{
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - price);
                buyCarBtn.transform.gameObject.SetActive(false);
                selectCarBtn.transform.gameObject.SetActive(true);
                Debug.Log("Bought");
                Lockimage.SetActive(false);
                // Ownership is stored under the prefab name at carNum, which matches the car
                // RightBtn or LeftBtn spawned.
                PlayerPrefs.SetInt(Cars[carNum].name, 1);
            }
    }
    public void Play_btn()
    {
        playClickSound();
    }
    /// <summary>
    /// Closes the first open panel in a fixed order: garage, options, then the three level pages.
    /// When none is open, it shows the exit prompt instead.
    /// </summary>
    public void back_OR_exit()
    {

        playClickSound();


        if (GaragePanel.activeInHierarchy)
        {
            mainCam.GetComponent<CameraBehaviour>().enabled = false;

            GaragePanel.SetActive(false);
            MenuPanel.SetActive(true);
            BgPanel.SetActive(true);
            // Leaving the garage destroys the preview, so reopening it does not stack cars.
            DestroyAllCars();
        }
        else if (OptionsPanel.activeInHierarchy)
        {
            OptionsPanel.SetActive(false);
            MenuPanel.SetActive(true);
        }
        else if (Levels1_5Panel.activeInHierarchy)
        {
            Levels1_5Panel.SetActive(false);
            MenuPanel.SetActive(true);
        }
        else if (Levels6_10Panel.activeInHierarchy)
        {
            Levels6_10Panel.SetActive(false);
            MenuPanel.SetActive(true);
        }
        else if (Levels11_15Panel.activeInHierarchy)
        {
            Levels11_15Panel.SetActive(false);
            MenuPanel.SetActive(true);
        }
        else
        {
            // Sets the PauseAdCallDB flag to 1 before the exit prompt appears.
            PlayerPrefs.SetInt("PauseAdCallDB", 1);
            exitPanel.SetActive(true);
            MenuPanel.SetActive(false);
        }
       
    }

    public void exitYes()
    {
        playClickSound();
        Application.Quit();
    }
    public void exitNo()
    {
        playClickSound();
        exitPanel.SetActive(false);
        MenuPanel.SetActive(true);
    }
    /// <summary>
    /// Disables the button just pressed and enables the other two, so the current choice cannot be
    /// pressed again. 0, 2 and 3 are indices into the project's quality list.
    /// </summary>
    public void LowQuality()
    {
        playClickSound();
        LowQualityBtn.interactable = false;
        MediumQualityBtn.interactable = true;
        HighQualityBtn.interactable = true;
        QualitySettings.SetQualityLevel(0);

    }
    public void MediumQuality()
    {
        playClickSound();
        MediumQualityBtn.interactable = false;
        HighQualityBtn.interactable = true;
        LowQualityBtn.interactable = true;
        QualitySettings.SetQualityLevel(2);
    }
    public void HighQuality()
    {
        playClickSound();
        HighQualityBtn.interactable = false;
        LowQualityBtn.interactable = true;
        MediumQualityBtn.interactable = true;
        QualitySettings.SetQualityLevel(3);
    }
    public void SettingsFunction()
    {
        playClickSound();
        OptionsPanel.SetActive(true);
        MenuPanel.SetActive(false);
    }

    /// <summary>
    /// Forwards to WatchVideoAddCash, which plays the click sound itself.
    /// </summary>
    public void AddCoinsFunction()
    {
        print("Show Video Add and reward player");
        WatchVideoAddCash();
    }

    /// <summary>
    /// Hides the menu background and turns on CameraBehaviour for the preview; BgPanel comes back
    /// through PlayTransition or the back button.
    /// </summary>
    public void GarageFunction()
    {
        BgPanel.SetActive(false);

        playClickSound();
        GaragePanel.SetActive(true);
        MenuPanel.SetActive(false);
        // Entering the garage always restarts browsing at the first car with carNum, counter,
        // CarSelected, the owned flag, the price and the buttons reset to match.
        Gari = Instantiate(Cars[0], CarInstantiatePoint.transform.position, CarInstantiatePoint.transform.rotation);

        PlayerPrefs.SetInt("CarSelected", 0);
        carNum = 0;
        counter = 0;
        priceText.text = "0";
        selectCarBtn.transform.gameObject.SetActive(true);
        buyCarBtn.transform.gameObject.SetActive(false);
        Lockimage.SetActive(false);
       
        // Marks the first car as owned again, matching Start, so the reset state always shows
        // Select rather than Buy.
        PlayerPrefs.SetInt(Cars[carNum].name, 1);
        mainCam.GetComponent<CameraBehaviour>().enabled = true;

    }

    public void PlayBtnFunction()
    {
        playClickSound();
        MenuPanel.SetActive(false);

    }

    /// <summary>
    /// UiButtonFunction and the two methods after it act as one radio group: the pressed control
    /// button is disabled, the other two are enabled, and the index is passed on unchanged to
    /// RCC_MobileButtons.SetMobileController.
    /// </summary>
    public void UiButtonFunction(int index)
    {
        playClickSound();
        NaviBtn.interactable = false;
        TiltBtn.interactable = true;
        SteerBtn.interactable = true;

        RCC_MobileButtons.SetMobileController(index);
    }

    public void TiltButtonFunction(int index)
    {
        playClickSound();
        TiltBtn.interactable = false; 
        NaviBtn.interactable = true; 
        SteerBtn.interactable = true;

        RCC_MobileButtons.SetMobileController(index);
    }
    public void SteeringButtonFunction(int index)
    {
        playClickSound();
        SteerBtn.interactable = false;
        NaviBtn.interactable = true;
        TiltBtn.interactable = true;

        RCC_MobileButtons.SetMobileController(index);
    }
    


    /// <summary>
    /// Does nothing past the click sound when the last car is already shown. Otherwise it advances
    /// carNum, counter and CarSelected by one each, spawns the next car and sets Buy or Select from
    /// its ownership flag.
    /// </summary>
    public void RightBtn()
    {
        playClickSound();
        print("Right Btn Pressed");
        print("Inside regular interactable false");
        if(carNum < Cars.Length -1)  {
            counter += 1;
            // The car shown, its owned flag and CarSelected all follow carNum.
            carNum += 1;
            DestroyAllCars();
            Gari = Instantiate(Cars[carNum], CarInstantiatePoint.transform.position, CarInstantiatePoint.transform.rotation);
            // CarSelected is increased rather than set to carNum, so the two stay equal only
            // because GarageFunction sets both to 0 on entry.
            PlayerPrefs.SetInt("CarSelected", PlayerPrefs.GetInt("CarSelected") + 1);
            if (PlayerPrefs.GetInt(Cars[carNum].name) == 0)
            {
                print("Add lock image There and set it true");
                selectCarBtn.transform.gameObject.SetActive(false);
                buyCarBtn.transform.gameObject.SetActive(true);
                Lockimage.SetActive(true);
            }
            else
            {
                print("Add lock image There and set it false");
                selectCarBtn.transform.gameObject.SetActive(true);
                buyCarBtn.transform.gameObject.SetActive(false);
                Lockimage.SetActive(false);
            }

            // Price ladder: counter 1 to 5 gives 1500, 2000, 2500, 3500 and 12500, and higher
            // values leave the text unchanged. For example, pressing Right twice from the first
            // car gives carNum 2, counter 2 and price "2000".
            if (counter == 0)
            {
                print("Set Price");
                priceText.text = "0";
            }else if (counter == 1)
            {
                print("Set Price");
                priceText.text = "1500";
            }else if (counter == 2)
            {
                print("Set Price");
                priceText.text = "2000";
            }else if (counter == 3)
            {
                print("Set Price");
                priceText.text = "2500";
            }
            else if (counter == 4)
            {
                print("Set Price");
                priceText.text = "3500";
            }
            else if (counter == 5)
            {
                print("Set Price");
                priceText.text = "12500";
            }

        }
       

    }

    public void LeftBtn()
    {
         playClickSound();
        print("Left Btn Pressed");
        // counter drops before the bounds check, so on the first car it reaches -1 and the last
        // branch below puts it back to 0.
        counter -= 1;
        print("Inside regular interactable false");
        // Going back one car mirrors RightBtn: the previous car is spawned, CarSelected is
        // decreased, and Buy or Select is chosen from its ownership flag.
        if(carNum > 0) {
            carNum -= 1;
            DestroyAllCars();
            Gari = Instantiate(Cars[carNum], CarInstantiatePoint.transform.position, CarInstantiatePoint.transform.rotation);
            PlayerPrefs.SetInt("CarSelected", PlayerPrefs.GetInt("CarSelected") - 1);

            if (PlayerPrefs.GetInt(Cars[carNum].name) == 0)
            {
                print("Add lock image There and set it true");
                selectCarBtn.transform.gameObject.SetActive(false);
                buyCarBtn.transform.gameObject.SetActive(true);
                Lockimage.SetActive(true);
            }
            else
            {
                print("Add lock image There and set it false");
                selectCarBtn.transform.gameObject.SetActive(true);
                buyCarBtn.transform.gameObject.SetActive(false);
                Lockimage.SetActive(false);
            }
        }
        else if(carNum == 0)
        {
            DestroyAllCars();
            Gari = Instantiate(Cars[0], CarInstantiatePoint.transform.position, CarInstantiatePoint.transform.rotation);
            PlayerPrefs.SetInt("CarSelected", 0);

        }
        else
        {
            DestroyAllCars();
            Gari = Instantiate(Cars[0], CarInstantiatePoint.transform.position, CarInstantiatePoint.transform.rotation);
            PlayerPrefs.SetInt("CarSelected", 0);

        }

        // Here the ladder covers counter 0 to 4 only, with -1 clamped back to 0.
        if (counter == 0)
        {
            print("Set Price");
            priceText.text = "0"; 
        }else if (counter == 1)
            {
                print("Set Price");
                priceText.text = "1500";
            }else if (counter == 2)
            {
                print("Set Price");
                priceText.text = "2000";
            }else if (counter == 3)
            {
                print("Set Price");
                priceText.text = "2500";
            }
            else if (counter == 4)
            {
                print("Set Price");
                priceText.text = "3500";
            }
        else if (counter == -1)
        {
            counter = 0;
        }
    }

    /// <summary>
    /// Destroys only the instance held in Gari. Unity removes it at the end of the frame, so the
    /// new Instantiate just after it briefly overlaps.
    /// </summary>
    public void DestroyAllCars(){
        Destroy(Gari);
       
    }

    /// <summary>
    /// Switches the music by activating or deactivating its GameObject. Turning music off shows the
    /// musicOn sprite, and turning it on shows musicOff.
    /// </summary>
    public void MusicOnOff()
    {
        playClickSound();
        if(bgMusic.transform.gameObject.activeInHierarchy)
        {
            bgMusic.transform.gameObject.SetActive(false);
            MusicBtn.image.sprite = musicOn;
        }
        else
        {
            bgMusic.transform.gameObject.SetActive(true);
            MusicBtn.image.sprite = musicOff;
        }
        print("turn Off BG Sounds");
    }
    /// <summary>
    /// AudioListener.pause pauses all listener audio, click sounds included. The click is played
    /// before the toggle, so the press that mutes still plays its click.
    /// </summary>
    public void SoundOnOff()
    {
        playClickSound();
        if (AudioListener.pause == true)
        {
            print("Turn Sounds On");
            AudioListener.pause = false;
            SoundBtn.image.sprite = soundOff;
        }
        else
        {
            print("Turn Sounds Off");
            AudioListener.pause = true;
            SoundBtn.image.sprite = soundOn;
        }
    }

    public void RateUs()
    {
        playClickSound();
        rateUsPanel.SetActive(true);
    }

    /// <summary>
    /// The Rated flag lets the store page open only once per install; later presses show the
    /// already-rated message instead.
    /// </summary>
    public void rateNow()
    {
        playClickSound();
        if (PlayerPrefs.GetInt("Rated") == 0)
        {
            PlayerPrefs.SetInt("Rated", 1);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.extreme.car.balance");
            
        }
        else
        {
            print ("already rated");
            alreadyRatedText.text = "You have already rated this app. Enjoy your time";
            
        }
    }

    public void MoreApps()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void backFromRate()
    {
        playClickSound();
        rateUsPanel.SetActive(false);
    }
    /// <summary>
    /// Shows the rewarded placement only when the ads SDK reports it ready; otherwise nothing
    /// happens and the callback never runs.
    /// </summary>
    public void WatchVideoAddCash()
    {
        playClickSound();
        var options = new ShowOptions();
        options.resultCallback = VideoCashCallback;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    // Only a finished video pays; a skipped or failed one adds nothing.
    void VideoCashCallback(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Adds a flat 500 to the saved Cash, which Update then shows on the next frame.
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 500);
        }
    }

    // Invoked by SelectCarFunction: brings back the background that GarageFunction hid.
    void PlayTransition()
    {
        // Brings back the background hidden by GarageFunction, half a second after a car is
        // selected.
        BgPanel.SetActive(true);
    }

   /// <summary>
   /// level_1 to level_15 each store a zero-based LevelNumber (level_1 stores 0), show the loading
   /// panel, hide the banner and start loading scene build index 1 in the background. The gameplay
   /// scene is the same for every level; only LevelNumber differs.
   /// </summary>
   public void level_1()

    {
        PlayerPrefs.SetInt("LevelNumber", 0);
        
        
        
        playClickSound();
        LoadingPanel.SetActive(true);
        // LoadLevelAsync returns at once, so the panel and banner changes in this method still run
        // while the scene loads.
        Application.LoadLevelAsync(1);
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_2()
    {
        PlayerPrefs.SetInt("LevelNumber", 1);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();

    }
    public void level_3()
    {
        PlayerPrefs.SetInt("LevelNumber", 2);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_4()
    {
        PlayerPrefs.SetInt("LevelNumber", 3);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_5()
    {
        playClickSound();
        PlayerPrefs.SetInt("LevelNumber", 4);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        AdCallerScriptComboObj.HideBanner();
    }

    public void level_6()
    {

        playClickSound();
        PlayerPrefs.SetInt("LevelNumber", 5);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_7()
    {
        PlayerPrefs.SetInt("LevelNumber", 6);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_8()
    {
        PlayerPrefs.SetInt("LevelNumber", 7);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_9()
    {
        PlayerPrefs.SetInt("LevelNumber", 8);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_10()
    {
        PlayerPrefs.SetInt("LevelNumber", 9);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_11()
    {
        PlayerPrefs.SetInt("LevelNumber", 10);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_12()
    {
        PlayerPrefs.SetInt("LevelNumber", 11);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_13()
    {
        PlayerPrefs.SetInt("LevelNumber", 12);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_14()
    {
        PlayerPrefs.SetInt("LevelNumber", 13);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    public void level_15()
    {
        // 14 is the last LevelNumber index used by the menu, one less than the number of level
        // buttons handled here.
        PlayerPrefs.SetInt("LevelNumber", 14);
        Application.LoadLevelAsync(1);
        LoadingPanel.SetActive(true);
        playClickSound();
        AdCallerScriptComboObj.HideBanner();
    }
    /// <summary>
    /// levelPage is the index of the level page: 0 for levels 1 to 5, 1 for 6 to 10, 2 for 11 to
    /// 15. Pressing past the last page clamps it to 2 and leaves the panels as they are.
    /// </summary>
    public void right_for_levels()
    {
        playClickSound();
        // Incremented before the checks, so on page 2 a press gives 3, which the else branch
        // clamps back to 2.
        levelPage++;
        print("A is "+ levelPage);
        if(levelPage==1)
        {
            print("A is " + levelPage);
            Levels1_5Panel.SetActive(false);
            Levels6_10Panel.SetActive(true);
            Levels11_15Panel.SetActive(false);
        }else if(levelPage == 2)
        {
            print("A is " + levelPage);
            Levels1_5Panel.SetActive(false);
            Levels6_10Panel.SetActive(false);
            Levels11_15Panel.SetActive(true);
        }
        else
        {
            levelPage = 2;
            print("A is " + levelPage);
        }
    }

    /// <summary>
    /// Mirror of right_for_levels; going below the first page clamps levelPage to 0 without
    /// changing panels.
    /// </summary>
    public void left_for_levels()
    {
        playClickSound();
        // Decremented before the checks, so on page 0 a press gives -1, which the else branch
        // clamps back to 0.
        levelPage--;
        if (levelPage == 1)
        {
            Levels1_5Panel.SetActive(false);
            Levels6_10Panel.SetActive(true);
            Levels11_15Panel.SetActive(false);
        }
        else if(levelPage == 0)
        {
            Levels1_5Panel.SetActive(true);
            Levels6_10Panel.SetActive(false);
            Levels11_15Panel.SetActive(false);
        }
        else
        {
            levelPage = 0;
        }
    }
    /// <summary>
    /// Loads scene 1 without setting LevelNumber, showing the loading panel or hiding the banner.
    /// </summary>
    void SceneIsLoading()
    {
        Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// PlayOneShot layers the click over whatever sourceAudio is playing instead of replacing its
    /// clip, so quick presses overlap rather than cut each other off.
    /// </summary>
    public void playClickSound()
    {
        sourceAudio.PlayOneShot(clickSound);
    }
}
