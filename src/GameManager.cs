/*
 * Runs a game scene: it spawns the level and the player, and drops waves of pooled rockets on a
 * timer. On GameOver it adds the run's coins to the stored total, slows time and then opens the
 * fail or success screen. A continue costs 25 times the stored FailCount plus one, or can be
 * earned by a rewarded ad. Both reload the scene and keep FailCount and AdWatched in PlayerPrefs
 * until a restart or a return to the menu clears them. GameData's gameState decides which flow an
 * ad reward or a skip belongs to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    public static GameManager GM;
    
    private GameObject player;
    private GameObject level;

    public GameObject skipButton;

    
    public bool adWatched;
    
    public GameObject doubleCoinAdButton;
    public Text doubleCoinCalculatorText;
    public Text totalCoinText;

    public Text payForContinueText;
    public Text failScreenTotalCoinText;
        
    private void Awake()
    {
        // Time.timeScale survives scene loads, so without this a scene loaded during the 0.3 slow
        // motion would start slowed.
        Time.timeScale = 1f;
        
        
        if (GM != null) 
            Destroy(this);
        
        else
            GM = this;

        Object.Instantiate(Resources.Load("Prefabs/Levels/level"));
        
        player = Object.Instantiate(Resources.Load("Prefabs/Players/player")) as GameObject;

        GameData.GD.gameState = 1;
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("settings_customMusicVolume") == 1)
        {
            AudioSource audio = transform.GetComponent<AudioSource>();
            audio.volume = PlayerPrefs.GetFloat("settings_musicVolume");
        }
        
        // Wave timeline: Pattern runs every 0.8 s from 3 s and is cancelled at 63 s, when Pattern2
        // takes over every 0.6 s.
        InvokeRepeating("Pattern", 3, .8f);
        Invoke("StopPattern1", 63);
        InvokeRepeating("Pattern2", 63, .6f);
    }

    private void Pattern()
    {
        // Integer Random.Range excludes its upper bound. This gives 5 or 6 rockets, x from -14 to
        // 14 doubled to even positions between -28 and 28, and heights from 30 to 39.
        int rocketCount = Random.Range(5, 7);
        
        for(int i = 0; i < rocketCount; i++)
        {
            int x = Random.Range(-14, 15);
            
            int height = Random.Range(30, 40);
            
            GameObject rocket = ObjectPooling.OP.GetPooledRocket();
            
            // An empty pool ends the whole wave, not just this rocket.
            if (rocket == null) return;
            rocket.transform.position = new Vector3(x * 2, height, 0);
            
            rocket.transform.rotation = Quaternion.identity;
            rocket.SetActive(true);
        }
    }

    private void StopPattern1()
    {
        CancelInvoke("Pattern");
    }


    private void Pattern2()
    {
        int rocketCount = Random.Range(7, 10);
        
        for(int i = 0; i < rocketCount; i++)
        {
            int x = Random.Range(-14, 15);
            
            int height = Random.Range(30, 40);
            
            GameObject rocket = ObjectPooling.OP.GetPooledRocket();
            
            if (rocket == null) return;
            rocket.transform.position = new Vector3(x * 2, height, 0);        
            rocket.transform.rotation = Quaternion.identity;
            rocket.SetActive(true);
        }
    }
    private void StopAllPatterns()
    {
        CancelInvoke("Pattern");
        CancelInvoke("Pattern2");
    }

  
    
    public void GameOver()
    {
        
        PlayerPrefs.SetInt("data_totalCoinCount",PlayerPrefs.GetInt("data_totalCoinCount") + GameData.GD.tempCoinCount);
        
        failScreenTotalCoinText.text = PlayerPrefs.GetInt("data_totalCoinCount").ToString("D6");
        // Price of the next continue: with FailCount 1 it shows (1 + 1) * 25 = 50.
        payForContinueText.text = ((PlayerPrefs.GetInt("FailCount") + 1) * 25).ToString();
        
        StopAllPatterns();

        player.SendMessage("DeadMax");

        skipButton.SetActive(true);
        
        // Invoke runs on scaled time, so the 1 s delay lasts about 3.3 real seconds at 0.3.
        Time.timeScale = 0.3f;
        GameData.GD.gameState = 5;
        
        FirebaseManager.FM.UserFailed();

        Invoke("SetNormalSpeed", 1f);
    }

    public void SetNormalSpeed()
    {
        
        Time.timeScale = 1f;
        Invoke("OpenFailScreen", 2f);
        
    }

    public void SkipSlowMotion()
    {
        if (GameData.GD.gameState == 5)
        {
            // Both pending calls are cancelled so the fail screen cannot open a second time after
            // the skip.
            CancelInvoke("OpenFailScreen");
            
            CancelInvoke("SetNormalSpeed");
            Time.timeScale = 1f;
            GameUIManager.GUM.FailScreen();
            skipButton.SetActive(false);
        }
    }

    public void ReloadScene()
    {
        // Clearing both keys resets the continue price to 25 and clears the ad check for the new
        // run.
        PlayerPrefs.SetInt("AdWatched", 0);
        PlayerPrefs.SetInt("FailCount", 0);
        SceneManager.LoadScene("GameScene");
    }

    public void OpenMenuScene()
    {
        PlayerPrefs.SetInt("AdWatched", 0);
        PlayerPrefs.SetInt("FailCount", 0);
        SceneManager.LoadScene("MenuScene");
    }

    private void OpenFailScreen()
    {
        
        if (GameData.GD.gameState == 5)
        {
            if (PlayerPrefs.GetInt("FailCount") != 0)
            {
                // Shows the fail screen when the stored coins cover the next price or no ad has
                // been watched. For example, FailCount 1, 30 coins and AdWatched 1 gives 30 < 50
                // and goes to the success screen.
                if (PlayerPrefs.GetInt("data_totalCoinCount") >= (PlayerPrefs.GetInt("FailCount") + 1) * 25 || PlayerPrefs.GetInt("AdWatched") != 1)
                {
                    payForContinueText.text = ((PlayerPrefs.GetInt("FailCount") + 1) * 25).ToString();
                    GameUIManager.GUM.FailScreen();
                }
                else
                {
                    GameUIManager.GUM.OpenSuccessScreen();
                }
            } 
            
            else
            {
                payForContinueText.text = "25";

                if (PlayerPrefs.GetInt("data_totalCoinCount") >= 25 || PlayerPrefs.GetInt("AdWatched") != 1)
                {
                    GameUIManager.GUM.FailScreen();
                    payForContinueText.text = "25";
                }
                else
                {
                    GameUIManager.GUM.OpenSuccessScreen();
                }
            }

            skipButton.SetActive(false);
        }
        else
        {
            // Outside gameState 5 the fail screen is skipped entirely.
            skipButton.SetActive(false);
            GameUIManager.GUM.OpenSuccessScreen();
            
        }

        Time.timeScale = 1f;
    }

    public void UnityRewardAdWatched()
    {
        // gameState 2 turns the reward into a continue, and gameState 4 into the coin doubling
        // below.
        if(GameData.GD.gameState == 2)
        {
            PlayerPrefs.SetInt("AdWatched", 1);
            SceneManager.LoadScene("GameScene");
        }

        if (GameData.GD.gameState == 4)
        {
            doubleCoinAdButton.SetActive(false);
            int tempCoin = GameData.GD.currentCoinCount;
            doubleCoinCalculatorText.text = tempCoin.ToString() + " X 2 = " + (tempCoin * 2).ToString() + " C";
            
            // Adds currentCoinCount once more to the stored total: with 12 coins the text reads
            // "12 X 2 = 24 C" and the total grows by 12. After this, currentCoinCount holds the
            // stored total, not the run count.
            PlayerPrefs.SetInt("data_totalCoinCount", PlayerPrefs.GetInt("data_totalCoinCount") + tempCoin);
            
            GameData.GD.currentCoinCount = PlayerPrefs.GetInt("data_totalCoinCount");
            totalCoinText.text = PlayerPrefs.GetInt("data_totalCoinCount").ToString("D6");

        }
    }

    /// <summary>
    /// The fail screen's and the results screen's ad buttons. An ad watched to the end pays out
    /// through UnityRewardAdWatched.
    /// </summary>
    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result => { if (result == ShowResult.Finished) UnityRewardAdWatched(); } });
    }

    public void PayForContinue()
    {
        // FailCount is raised before reloading, so it carries into the next scene; the first
        // continue costs 25, the second 50, the third 75.
        int failCount = PlayerPrefs.GetInt("FailCount");
        
        PlayerPrefs.SetInt("FailCount", failCount + 1);
        PlayerPrefs.SetInt("data_totalCoinCount",  PlayerPrefs.GetInt("data_totalCoinCount") - (25 * (failCount + 1 )));
        
        SceneManager.LoadScene("GameScene");
    }
   
}
