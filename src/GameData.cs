/*
 * Singleton that holds the current run's coin, bolt and score counters and mirrors coins and bolts
 * into two toolbar texts. It also moves totals and the best score to and from PlayerPrefs. Start
 * finds the texts by hierarchy path and then loads, which zeroes the run counters. Each bolt also
 * refreshes the drone bars through DroneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
    public static GameData GD; 

    [SerializeField] private Text txt_coinCounter;
    private Text txt_boltCounter;

    /// <summary>
    /// Counts only the coins picked up this run. GameManager's ad reward can overwrite
    /// currentCoinCount with the stored total, so saving adds this field instead.
    /// </summary>
    public int tempCoinCount;
    public int currentCoinCount;
    public int totalCoinCount;

    public int currentBoltCount;
    public int totalBoltCount;

    public int gameState;
    public int playerState; // 0 = Alive 1 = Dead... 

    public int bestScore;
    public int currentScore;
    public string currentScoreString;
    public string bestScoreString;

    public int qualitySettings;
    public int lightSettings;
    
    
    
    private void Awake()
    {
        Application.targetFrameRate = 60;
        
        if (GD != null) 
            Destroy(this);
        
        else
            GD = this;
        
    }

    private void Start()
    {
        tempCoinCount = 0;

        // Both objects must exist under these exact paths when Start runs, or GetComponent is
        // called on a null reference.
        GameObject coinCounterText = GameObject.Find("IconToolbar/Canvas/txt_CoinCounter");
        GameObject boltCounterText = GameObject.Find("IconToolbar/Canvas/txt_BoltCounter");
        
        txt_coinCounter = coinCounterText.GetComponent<Text>();
        txt_boltCounter = boltCounterText.GetComponent<Text>();

        
        
        //Load Game Data
        LoadGameData();
    }

    public void CoinCounter()
    {
        currentCoinCount++;
        tempCoinCount++;
        txt_coinCounter.text = currentCoinCount.ToString();
    }

    public void BoltCounter()
    {
        currentBoltCount++;      
        txt_boltCounter.text = currentBoltCount.ToString();
        
        DroneManager.DM.UpdateMetalBar();
    }

    public void UpdateItemCountTexts()
    {
        txt_coinCounter.text = currentCoinCount.ToString();
        txt_boltCounter.text = currentBoltCount.ToString();
    }

    public void LoadGameData()
    {
        currentCoinCount = 0;
        currentBoltCount = 0;
        
        txt_coinCounter.text = currentCoinCount.ToString();
        txt_boltCounter.text = currentBoltCount.ToString();
        
        totalCoinCount = PlayerPrefs.GetInt("data_totalCoinCount");
        totalBoltCount = PlayerPrefs.GetInt("data_totalBoltCount");
        bestScore = PlayerPrefs.GetInt("data_bestScore");
        bestScoreString = PlayerPrefs.GetString("string_bestScore");
    }

    public void SaveGameData()
    {
        // Adds this run's counts on top of the loaded totals each time it runs, so with 40 coins
        // stored and 5 picked up the saved total is 45.
        totalCoinCount += tempCoinCount;
        totalBoltCount += currentBoltCount;
        
        PlayerPrefs.SetInt("data_totalCoinCount", totalCoinCount);
        PlayerPrefs.SetInt("data_totalBoltCount", totalBoltCount);
        PlayerPrefs.SetInt("data_bestScore", bestScore);
        PlayerPrefs.SetString("string_bestScore", bestScoreString);
    }

    public void BestScore()
    {
        // Only a strictly higher score replaces the best, and the string form is copied with it so
        // the two stay in step.
        if (currentScore > bestScore)
        {
            bestScore = currentScore;
            bestScoreString = currentScoreString;
        }
    }
}
