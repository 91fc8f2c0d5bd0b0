/*
 * Runs one level of the car stunt game. Awake reads the saved level and car indices from
 * PlayerPrefs, shows that level and spawns the chosen car at its spawn point. Lets_Go starts the
 * countdown and switches to the driving camera. CollisionDetector and Finish then call
 * Failed_Function or Clear_Function, which after a delay open the failed or clear panel and slow
 * time almost to a stop. From the failed panel, ShowAd plays a rewarded video, and its result,
 * stored in the RewardWacthed preference, drives Respawn. Progress and cash persist in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameScript : MonoBehaviour
{
    [SerializeField]
    public string UnityAdId;
    /// <summary>
    /// Levels and CarInstPoints are indexed by level number, and Cars by the saved "SetCar" value.
    /// Each array must be long enough for the values stored in PlayerPrefs.
    /// </summary>
    public GameObject[] Levels;
    public GameObject[] CarInstPoints;
    public GameObject[] Cars;
    public GameObject ClearPanel;
    public GameObject FailedPanel;
    public GameObject PausePanel;
    public GameObject ControllsPanel;
    public GameObject InformationPanel;
    public GameObject RespawnPanel;
    public GameObject LoadingPanel;
    public GameObject AdNotAvailPanel;
    public Button RespawnBtn;
    public GameObject Player;
    public Text timerText;
    public Text infoText;
    public Text cashText;
    public Text TotalCashtext;
    int level_Id;
    int minute;
    int seconds;
    /// <summary>
    /// Seconds left on the level clock, set in the Inspector. It only counts down after Lets_Go
    /// sets timeStart.
    /// </summary>
    public float totalTime;
    bool timeStart;
    
    private void Awake()
    {
        // Raises the LoadAdCallDB flag on every scene load.
        PlayerPrefs.SetInt("LoadAdCallDB", 1);
        timeStart = false;
        // GetInt returns 0 for a key never saved, so a first run starts at level 0. Each branch
        // below does the same work apart from the welcome text. A level number outside 0–14
        // matches none, so no level is shown and no car is spawned.
        level_Id = PlayerPrefs.GetInt("LevelNumber");
        if (level_Id == 0)
        {
            infoText.text = "Welcome to the most trilling and exciting car stunts game.\n\nBalance the car on wheels and reach the finishing line within time.\n\nBest of Luck";
            print("Before");
            Levels[level_Id].SetActive(true);
            // The car is spawned at the level's instance point with that point's rotation. Player
            // holds the clone, not the prefab.
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
            print("After");
        }
        else if (level_Id == 1)
        {
            infoText.text = "This is the new stage of the game.\n\nGet yourself use to of it.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 2)
        {
            infoText.text = "Welcome to another stage of the game.\n\nBecareful, stage is a bit difficult than last one.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 3)
        {
            infoText.text = "Welcome back!\n\nAnother thrilling stage is there for you to compplete.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 4)
        {
            infoText.text = "Welcome to the new stage of the game.\n\nBecareful, stage is a bit difficult than previous one.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 5)
        {
            infoText.text = "Here we go. The new stage of the game is waiting for you.\n\nBecareful, things are getting tough.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 6)
        {
            infoText.text = "Lets start playing new stage of the game.\n\nBecareful, don't lose your mind, stage is a bit difficult than last one.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 7)
        {
            infoText.text = "Brace yourself for the new stage of the game.\n\nBecareful, different kind of challenges are waiting for you.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 8)
        {
            infoText.text = "Take a challenge to complete this stage.\n\nBecareful, everything is new.\n\nDon't lose your calmness.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 9)
        {
            infoText.text = "Another new challenge is waiting for you.\n\nBecareful, take the challenge and complete it.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 10)
        {
            infoText.text = "You are experience driver now.\n\nThings are getting difficult with new hurdles, becareful.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 11)
        {
            infoText.text = "Its a new day and new challenge.\n\nYour challenge if you want to take it.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 12)
        {
            infoText.text = "You are now master at driving.\n\nBecareful, tough things are you to distract.\n\nDon't lose your mind.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 13)
        {
            infoText.text = "Here you go. You have done alot of hardwork.\n\nBecareful, this challenge is toughest so far.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
        else if (level_Id == 14)
        {
            infoText.text = "You are about to take the challenge of toughest stage.\n\nYour challenge if you want to accept it.\n\nBest of Luck.";
            Levels[level_Id].SetActive(true);
            Player = Instantiate(Cars[PlayerPrefs.GetInt("SetCar")], CarInstPoints[level_Id].transform.position, CarInstPoints[level_Id].transform.rotation);
        }
    }

    void Start()
    {


    }

    void Update()
    {
        // The cash text is refreshed every frame from PlayerPrefs, so a change made anywhere shows
        // on the next frame.
        cashText.text = PlayerPrefs.GetInt("Cash").ToString();

        if (timeStart)
        {
            totalTime -= Time.deltaTime;
            // Example: totalTime 125.7 gives minute 2 and seconds 5, shown as "2:5" because the
            // format does not pad with zeros. The value is not clamped at zero.
            minute = Mathf.FloorToInt(totalTime / 60);
            seconds = Mathf.FloorToInt(totalTime % 60);
            timerText.text = string.Format("{0:0}:{1:0}", minute, seconds);
        }


    }
    public void Clear_Function()
    {
        // The clear panel opens 5 scaled seconds later. The controls are hidden at once, both by
        // SetActive and by zeroing the CanvasGroup alpha and raycast blocking.
        Invoke("CallClear", 5f);
        ControllsPanel.SetActive(false);
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 0;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        TotalCashtext.text = "Total cash in your account is " + PlayerPrefs.GetInt("Cash").ToString();
    }

    public void Restart_Function()
    {
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 1;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // Audio pause and Time.timeScale are static and outlive a scene load. Pause and the end
        // panels leave them paused and at 0.0001, so they are reset here before scene 1 loads
        // behind the loading panel.
        AudioListener.pause = false;
        Application.LoadLevelAsync(1);
        Time.timeScale = 1f;
        LoadingPanel.SetActive(true);

    }

    public void resume_function()
    {
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 1;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        PausePanel.SetActive(false);
        ControllsPanel.SetActive(true);
        AudioListener.pause = false;
        Time.timeScale = 1f;
    }

    public void Next_Level_Function()
    {
        // Stores 2 under "locked" plus the finished level's number, e.g. "locked3". Levels 0–8 pay
        // 175 cash and level 9 and above pay 300, so finishing level 8 adds 175 and level 9 adds
        // 300. The level number is then incremented and scene 1 reloaded, so Awake sets up the
        // next level.
        PlayerPrefs.SetInt("locked" + PlayerPrefs.GetInt("LevelNumber"), 2);
        if (PlayerPrefs.GetInt("LevelNumber") < 9)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 175);
            print(" " + PlayerPrefs.GetInt("Cash"));
            cashText.text = PlayerPrefs.GetInt("Cash").ToString();
        }



        else
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 300);
            cashText.text = PlayerPrefs.GetInt("Cash").ToString();
        }

        print(PlayerPrefs.GetInt("Cash"));

        PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
        Application.LoadLevelAsync(1);
        Time.timeScale = 1f;
        LoadingPanel.SetActive(true);
    }

    public void Home_Function()
    {
        AudioListener.pause = false;
        Application.LoadLevelAsync(0);
        Time.timeScale = 1f;
        LoadingPanel.SetActive(true);

    }

    public void Pause_Function()
    {
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 0;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        AudioListener.pause = true;
        PausePanel.SetActive(true);
        ControllsPanel.SetActive(false);
        // Time is slowed to 0.0001 rather than stopped, so physics and Invoke delays advance
        // 10,000 times slower while Update keeps running.
        Time.timeScale = 0.0001f;
        // CallClear and CallFailed set this same PlayerPrefs flag.
        PlayerPrefs.SetInt("PauseAdCallDB", 1);

    }

    public void Failed_Function()
    {
        if (CollisionDetector.canRespawn == false)
        {
            RespawnBtn.interactable = false;
        }
        else
        {
            RespawnBtn.interactable = true;
        }
        // The failed panel opens 1 scaled second later. Both the contact timer and the "Failed"
        // triggers can call this method, and each call schedules another CallFailed.
        Invoke("CallFailed", 1f);
        ControllsPanel.SetActive(false);
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 0;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        ControllsPanel.SetActive(false);
    }

    void CallClear()
    {
        ClearPanel.SetActive(true);
        Time.timeScale = 0.0001f;
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
    }

    void CallFailed()
    {
        // Audio is paused here rather than in Failed_Function, so it keeps playing until the panel
        // appears.
        AudioListener.pause = true;
        FailedPanel.SetActive(true);
        Time.timeScale = 0.0001f;
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
    }

    public void Lets_Go()
    {
        ControllsPanel.GetComponent<CanvasGroup>().alpha = 1;
        ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        ControllsPanel.SetActive(true);
        InformationPanel.SetActive(false);
        timeStart = true;
        GameObject.Find("Cinematic Camera System").transform.GetChild(0).transform.gameObject.SetActive(false);
        GameObject.Find("Pivot").transform.GetChild(0).GetComponent<Camera>().enabled = true;
    }

    public void Respawn()
    {
        
        PlayerPrefs.SetInt("RewardAdCallDB", 1);
        // ShowAd or AdCallbackHandler sets RewardWacthed: 1 after a finished ad, 2 when the ad was
        // skipped, failed or not ready. With 1 the car is reset and the two writes below leave the
        // flag at 0. With 2 the flag is only cleared, and the failed panel stays open.
        if(PlayerPrefs.GetInt("RewardWacthed") == 1) 
        {
            // Normal time is needed for Reset's 2-second Invoke to unfreeze the car in 2 real
            // seconds.
            Time.timeScale = 1f;
            FindObjectOfType<CollisionDetector>().Reset();
            FailedPanel.SetActive(false);
            ControllsPanel.SetActive(true);
            ControllsPanel.GetComponent<CanvasGroup>().alpha = 1;
            ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            PlayerPrefs.SetInt("RewardWacthed", 1);
            PlayerPrefs.SetInt("RewardWacthed", 0);
        } 

        if(PlayerPrefs.GetInt("RewardWacthed") == 2)
        {
            PlayerPrefs.SetInt("RewardWacthed", 0);
        }
    }

    /// <summary>
    /// Plays a rewarded ad in the given placement if it is ready, and the result goes to
    /// AdCallbackHandler. If it is not ready, only the flag is set to 2, which Respawn then clears.
    /// </summary>
    public void ShowAd(string zone = "rewardedVideo")
    {
        var options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone,options);
        }
        else
        {
            PlayerPrefs.SetInt("RewardWacthed", 2);
        }
    }

    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            // A finished ad respawns the car directly with the same steps as Respawn plus
            // unpausing audio, and stores 1 for Respawn.
            case ShowResult.Finished:
                Time.timeScale = 1f;
                AudioListener.pause = false;
                FindObjectOfType<CollisionDetector>().Reset();
                FailedPanel.SetActive(false);
                ControllsPanel.SetActive(true);
                ControllsPanel.GetComponent<CanvasGroup>().alpha = 1;
                ControllsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
                PlayerPrefs.SetInt("RewardWacthed", 1);
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                PlayerPrefs.SetInt("RewardWacthed", 2);
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                AdNotAvailPanel.SetActive(true);
                // The "not available" panel closes itself after 2 real seconds: Invoke runs on
                // scaled time, which the failed panel holds at 0.0001.
                Invoke("AdPanelOff", 2f * Time.timeScale);
                PlayerPrefs.SetInt("RewardWacthed", 2);
                Debug.Log("I swear this has never happened to me before");
                PlayerPrefs.SetInt("RewardWacthed", 2);
                // Re-initializes the ads SDK with the stored id after a failure. The second
                // argument turns test mode off.
                Advertisement.Initialize(UnityAdId, false);
                break;
        }
    }
    
    /// <summary>
    /// Freezes time fully while an ad shows, checking once per frame, then restores the saved
    /// scale. yield return null still resumes with timeScale 0, because coroutines resume per
    /// frame, not on scaled time.
    /// </summary>
    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }
    /// <summary>
    /// Closes the not-available panel from the delayed Invoke. Ok does the same from a button.
    /// </summary>
    void AdPanelOff()
    {
        AdNotAvailPanel.SetActive(false);
    }

    public void Ok()
    {
        AdNotAvailPanel.SetActive(false);
    }
}
