using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu: loads the game scene behind a loading screen, sets first-run defaults, and saves
/// light, quality and volume settings that GameUIManager reads in the game scene.
/// </summary>
public class MenuManager : MonoBehaviour {

    public GameObject menuCamera;
    public GameObject loadingScene;
    public GameObject settingsScreen, storeScreen;
    public Text txt_Light, txt_Quality;
    private int lightSettings, qualitySettings;
    private bool lightSwitch = true, qualitySwitch = true;

    //For sound settings.
    public Slider musicVolume;
    public Slider fxVolume;

    private IEnumerator LoadAssets()
    {
        yield return null;

        AsyncOperation async = SceneManager.LoadSceneAsync("GameScene");
        // Activation is held back so the loading screen stays up until loading reaches the point
        // where progress stops at 0.9 and waits for activation.
        async.allowSceneActivation = false;
        loadingScene.SetActive(true);

        while (!async.isDone)
        {
            // Progress stays at exactly 0.9 while activation is held, so this exact comparison
            // matches once loading is done.
            if(async.progress == 0.9f)
            {
                // Just for showing loading screen in a second.
                yield return new WaitForSeconds(0.5f);
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void Awake()
    {
        Application.targetFrameRate = 60;
    }

    public void LoadGameSecene()
    {
        // Starting by name is needed if StopCoroutine("LoadAssets") is ever used, since a
        // coroutine started by name can only be stopped by name.
        StartCoroutine("LoadAssets");
    }

    void Start()
    {
        // FirstTime is 0 only on a device that never saved it. The starting coins and the D1 and
        // EquipedD values are written once.
        if(PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("data_totalCoinCount", 250);
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("D1", 1);
            PlayerPrefs.SetInt("EquipedD", 1);
        }

        // Resets timeScale, which GameUIManager.Pause sets to 0 when pausing, in case the menu is
        // reached from a paused game.
        Time.timeScale = 1;
        settingsScreen.SetActive(false);
        storeScreen.SetActive(false);

        LoadSettings();
    }

    /// <summary>
    /// Missing keys read as 0, so the defaults are "Bright Lights" and "High Quality". The switches
    /// must match the saved keys because the Change methods flip them.
    /// </summary>
    private void LoadSettings()
    {
        // Load light settings with saved data or initial data.
        if(PlayerPrefs.GetInt("settings_light") == 0)
        {
            txt_Light.text = "Bright Lights";
            lightSwitch = true;
        }
        else
        {
            txt_Light.text = "Soft Lights";
            lightSwitch = false;
        }

        // Load quality settings with saved data or initial data.
        if (PlayerPrefs.GetInt("settings_quality") == 0)
        {
            txt_Quality.text = "High Quality";
            qualitySwitch = true;
        }
        else
        {
            txt_Quality.text = "Performance";
            qualitySwitch = false;
        }

        // Load sound settings with saved data or initial data.
        if (PlayerPrefs.GetInt("settings_customMusicVolume") == 1)
        {
            musicVolume.value = PlayerPrefs.GetFloat("settings_musicVolume");
        }
        if (PlayerPrefs.GetInt("settings_customFXVolume") == 1)
        {
            fxVolume.value = PlayerPrefs.GetFloat("settings_fxVolume");
        }
    }

    public void OpenSettings()
    {
        settingsScreen.SetActive(true);
    }

    public void CloseSettings()
    {
        settingsScreen.SetActive(false);

        //Save sound settings.
        PlayerPrefs.SetFloat("settings_musicVolume",    musicVolume.value);
        PlayerPrefs.SetInt("settings_customMusicVolume", 1);
        PlayerPrefs.SetFloat("settings_fxVolume",       fxVolume.value);
        PlayerPrefs.SetInt("settings_customFXVolume", 1);
    }

    public void OpenStore()
    {
        storeScreen.SetActive(true);
    }

    public void CloseStore()
    {
        storeScreen.SetActive(false);
    }

    /*
        A function to change light settings when player hits the button in-game.
        Save player input.
    */
    public void ChangeLightSettings()
    {
        lightSwitch = !lightSwitch;

        if (lightSwitch)
        {
            txt_Light.text = "Bright Lights";
            PlayerPrefs.SetInt("settings_light", 0);
        }
        else
        {
            txt_Light.text = "Soft Lights";
            PlayerPrefs.SetInt("settings_light", 1);
        }
    }

    /*
        A function to change quality settings when player hits the button in-game.
        Save player input.
    */
    public void ChangeQualitySettings()
    {
        qualitySwitch = !qualitySwitch;

        if (qualitySwitch)
        {
            txt_Quality.text = "High Quality";
            PlayerPrefs.SetInt("settings_quality", 0);
        }
        else
        {
            txt_Quality.text = "Performance";
            PlayerPrefs.SetInt("settings_quality", 1);
        }
    }

    /*
        A function to open the twitter page of game, it is  a secondary support.
    */
    public void OpenTwitterPage()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    /*
        A function to open the facebook page of game, it is  a secondary support.
    */
    public void OpenFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio/");
    }
}
