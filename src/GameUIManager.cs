using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns the in-game HUD: the survival timer, the fail screen with its continue offer, the success
/// screen, pause, and camera image effects. Other scripts reach it through GUM.
/// </summary>
public class GameUIManager : MonoBehaviour
{
    public static GameUIManager GUM = null;                                   // Singleton pattern.
    GameObject mCamera;

    // GameObjects to organize UI elements
    GameObject gameUI, toolbar, loadingScreen;
    public GameObject failScreen, failAdvertiseButton;
    GameObject successScreen;
    GameObject pauseScreen;

    // Fail Screen
    private int offerCounter = 10;
    private float calculateFrequency = 1f;
    Text playerTimeScore, continueOfferTime;
    public GameObject payForContinueButton, adForContinueButton;

    // Toolbar
    Text timeText;

    // Success Screen
    Transform statsUI, successToolbarUI;
    Text earnedCoinText, earnedScrapText, surviveTimeText, bestScoreText;
    Text totalCoinText, totalScrapText;

    private float nextCalculation = 0f;                                       // A state to calculate the passing time.
    string secString, minString;
    int sec=0, min=0;
    bool pause = false;                                                       // A state to pause the game or not.
    int stateBeforePause;                                                     // The game state to return to on unpause.

    private void Awake()
    {
        // Singleton initialization
        if (GUM != null)
        {
            // A second instance destroys itself, so GUM keeps the one that was there first.
            Destroy(this);
        }
        else
        {
            GUM = this;
        }

        // UI lookup must come first because both settings calls below use mCamera, which is found
        // at the end of GetUIElements.
        GetUIElements();
        CustomLightSettings();
        CustomQualitySettings();
    }

    private void Start()
    {
        // A non-zero AdWatched or FailCount means this scene was reloaded after a crash with a
        // continue, so the time and pickups saved at the crash are restored instead of starting
        // from zero.
        if (PlayerPrefs.GetInt("AdWatched") != 0 )
        {
            GetLastData();
            // The ad continue is only offered once per run; after one ad has been watched the
            // button stays hidden.
            failAdvertiseButton.SetActive(false);
        }

        // When both flags are set, GetLastData runs twice; it only copies saved values, so the
        // second run gives the same result.
        if(PlayerPrefs.GetInt("FailCount") != 0)
        {
            GetLastData();
        }
    }

    /// <summary>
    /// Restores what SaveLastProgress wrote at the crash. For example, lastMin 2 and lastSec 15
    /// resume the timer at 02 : 15 on its next tick.
    /// </summary>
    private void GetLastData()
    {
        min = PlayerPrefs.GetInt("lastMin");
        sec = PlayerPrefs.GetInt("lastSec");
        GameData.GD.currentCoinCount = PlayerPrefs.GetInt("lastCurrentCoin");
        GameData.GD.currentBoltCount = PlayerPrefs.GetInt("lastCurrentBolt");
        // The counts are written before these refresh calls so the bar and texts show the restored
        // values.
        DroneManager.DM.UpdateMetalBar();
        GameData.GD.UpdateItemCountTexts();
    }

    private void OnApplicationQuit()
    {
        //Delete advertise and fail count data to avoid problems when game is closed and then open again.
        PlayerPrefs.SetInt("AdWatched", 0);
        // Both flags cleared means the next launch starts a fresh run and Start skips GetLastData.
        PlayerPrefs.SetInt("FailCount", 0);
    }

    void GetUIElements()
    {
        // Screens
        gameUI = GameObject.Find("UI");
        // FindChild takes names or slash-separated paths that must match the scene hierarchy
        // exactly; a renamed object leaves a null that fails here in Awake.
        toolbar = gameUI.transform.FindChild("Toolbar").gameObject;
        loadingScreen = gameUI.transform.FindChild("Loading Screen").gameObject;
        failScreen = gameUI.transform.FindChild("Fail Screen").gameObject;
        successScreen = gameUI.transform.FindChild("Success Screen").gameObject;
        pauseScreen = gameUI.transform.FindChild("Pause Screen").gameObject;

        // Found necessary transforms and texts on screens
        statsUI = successScreen.transform.FindChild("Stats");
        successToolbarUI = successScreen.transform.FindChild("Toolbar");
        totalCoinText = successToolbarUI.transform.FindChild("TotalCoin/img_Coin/txt_TotalCoin").gameObject.GetComponent<Text>();
        totalScrapText = successToolbarUI.transform.FindChild("TotalBolt/img_Bolt/txt_TotalBolt").gameObject.GetComponent<Text>();
        earnedCoinText = statsUI.FindChild("txt_earnedCoin").GetComponent<Text>();
        earnedScrapText = statsUI.FindChild("txt_earnedScrap").GetComponent<Text>();
        surviveTimeText = statsUI.FindChild("txt_surviveTime").GetComponent<Text>();
        bestScoreText = statsUI.FindChild("txt_bestScore").GetComponent<Text>();
        playerTimeScore = failScreen.transform.FindChild("txt_Time").GetComponent<Text>();
        continueOfferTime = failScreen.transform.FindChild("txt_OfferTimer").GetComponent<Text>();
        timeText = toolbar.transform.FindChild("Timer").GetComponent<Text>();

        // Camera
        mCamera = GameObject.Find("SCENE/Main Camera");
    }

    public void ShowLoadingScreen()
    {
        // Open loading screen to show users game is loading.
        loadingScreen.SetActive(true);
    }

    public void CloseLoadingScreen()
    {
        // Close loading screen to show users game is loading no longer.
        loadingScreen.SetActive(false);
    }

    /// <summary>
    /// Called after the player is hit. Progress is saved first, so a continue that reloads the scene
    /// can restore it in Start.
    /// </summary>
    public void FailScreen()
    {
        //Save last progress to load it later in case player fails.
        SaveLastProgress();

        // Open Fail screen and update some informations on it
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        // State 2 makes Update run the continue-offer countdown instead of the survival timer.
        GameData.GD.gameState = 2;
        failScreen.SetActive(true);
        playerTimeScore.text = "YOU SURVIVED " +  timeText.text;

        // The pay button is offered only when the saved coins cover the price.
        payForContinueButton.SetActive(PlayerPrefs.GetInt("data_totalCoinCount") >= (PlayerPrefs.GetInt("FailCount") + 1) * 25);

        // With neither continue button active there is nothing to offer, so the fail screen is
        // skipped and results are shown at once.
        if(!payForContinueButton.activeInHierarchy && !adForContinueButton.gameObject.activeInHierarchy)
        {
            GUM.OpenSuccessScreen();
        }
    }

    /// <summary>
    /// Final results. The flags are cleared here so a later scene load starts a new run rather than
    /// resuming the saved one.
    /// </summary>
    public void OpenSuccessScreen()
    {
        // BestScore runs before SaveGameData, and both run before the texts below read
        // bestScoreString and the totals.
        GameData.GD.BestScore();
        GameData.GD.SaveGameData();

        //Set last progress to 0 to mean player succeed , it ready to new game.
        PlayerPrefs.SetInt("AdWatched", 0);
        PlayerPrefs.SetInt("FailCount", 0);

        // Open success screen and update some informations on it.
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        GameData.GD.gameState = 4;
        bestScoreText.text = GameData.GD.bestScoreString;
        // D6 pads to six digits, so 250 shows as 000250; D2 below turns 7 into 07.
        totalCoinText.text = GameData.GD.totalCoinCount.ToString("D6");
        totalScrapText.text = GameData.GD.totalBoltCount.ToString("D6");
        earnedCoinText.text = "+" + GameData.GD.currentCoinCount.ToString("D2");
        earnedScrapText.text = "+" + GameData.GD.currentBoltCount.ToString("D2");
        surviveTimeText.text = timeText.text;
        failScreen.SetActive(false);
        successScreen.SetActive(true);
    }

    public void UpdateTotalCoinText()
    {     
        totalCoinText.text = GameData.GD.totalCoinCount.ToString("D6");
    }

    /// <summary>
    /// Everything here advances once per calculateFrequency second on Time.time. While timeScale is
    /// 0 during pause, Time.time stops, and the state becomes 6, so neither branch runs.
    /// </summary>
    private void Update()
    {
        // Update the game timer on every second.
        if(Time.time > nextCalculation)
        {
            // The next tick is set from the current time, not from the previous target, so a late
            // frame pushes later ticks back instead of catching up.
            nextCalculation = Time.time + calculateFrequency;

            if (GameData.GD.gameState == 1)
            {
                // The timer counts ticks, not elapsed time; with calculateFrequency at 1 each tick
                // adds one second.
                sec++;

                // Turn into the minutes if needed.
                if (sec >= 60)
                {
                    min += 1;
                    sec = 0;
                }

                // For example, min 1 and sec 5 show as 01 : 05.
                timeText.text = min.ToString("D2") + " : " + sec.ToString("D2");

                // Score is in whole seconds, for example 03 : 25 gives 3 * 60 + 25 = 205.
                GameData.GD.currentScore = min * 60 + sec;
                GameData.GD.currentScoreString = timeText.text;
            }

            // Close fail screen and turn back to success screen in 10 second.
            if (GameData.GD.gameState == 2)
            {
                // Counts down from 10 once per tick, showing 09 to 00. The success screen opens on
                // the tick after 00 shows, about 11 seconds after the crash. offerCounter is never
                // reset in this class.
                if(offerCounter > 0)
                {
                    offerCounter--;
                    continueOfferTime.text = offerCounter.ToString("D2");
                }
                else
                {
                    // Open success screen if player refuses watching ad or paying diamonds.
                    OpenSuccessScreen();
                }
            }
        }
    }

    /// <summary>
    /// Toggles pause. Every call flips the state, so the pause button and the resume button can
    /// both call this.
    /// </summary>
    public void Pause()
    {
        // Change state when player hits the pause gameobject.
        pause = !pause;

        // Open the blur and pause screen and set timescale to 0 if player pause the game,
        // Close the blur and pause screen and set timescale to 1 if player unpause the game,
        if (pause)
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = pause;
            Time.timeScale = 0;
            stateBeforePause = GameData.GD.gameState;
            GameData.GD.gameState = 6;
            pauseScreen.SetActive(true);
        }
        else
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = pause;
            Time.timeScale = 1;
            // Unpausing returns to the state that was active before the pause.
            GameData.GD.gameState = stateBeforePause;
            pauseScreen.SetActive(false);
        }
    }

    public void OpenBlur()
    {
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
    }

    public void CloseBlur()
    {
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
    }

    /*
        A function to adjust light settings when player enter the game.
    */
    public void CustomLightSettings()
    {
        // Key value 0, which is also the default when the key was never saved, turns the colour
        // correction on. MenuManager stores 0 for "Bright Lights".
        if(PlayerPrefs.GetInt("settings_light") == 0)
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;
        }
        else
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
        }
    }

    /*
        A function to adjust quality settings when player enter the game.
    */
    public void CustomQualitySettings()
    {
        // Key value 0, also the default, means higher quality: antialiasing on and quality level
        // 1. GameData.qualitySettings mirrors the key, and ObjectPooling reads it to choose
        // particle prefabs, so this has to run in Awake before ObjectPooling.Start.
        if (PlayerPrefs.GetInt("settings_quality") == 0)
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
            QualitySettings.SetQualityLevel(1);                 // Set the quality to medium.
            GameData.GD.qualitySettings = 0;
        }
        else
        {
            mCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
            QualitySettings.SetQualityLevel(0);                 // Set the quality to low.
            GameData.GD.qualitySettings = 1;
        }
    }

    /*
        Activate motion blur when player drone uses boost mode.
    */
    public void ActivateMotionBlur()
    {
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
    }

    /*
        Deactivate motion blur when player drone returns normal speed.
    */
    public void DeactivateMotionBlur()
    {
        mCamera.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
    }

    /*
        Save last progress data to handle it later if player fails.
        Saving min, sec and current coin and bolt collected.   
    */
    public void SaveLastProgress()
    {
        PlayerPrefs.SetInt("lastMin",   min);
        PlayerPrefs.SetInt("lastSec",   sec);
        PlayerPrefs.SetInt("lastCurrentCoin",   GameData.GD.currentCoinCount);
        PlayerPrefs.SetInt("lastCurrentBolt",   GameData.GD.currentBoltCount);
    }
}
