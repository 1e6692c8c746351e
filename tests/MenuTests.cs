/*
 * Tests the menu scene: the store's first-start coins and saved purchases, the play button's
 * loading screen, light, quality and volume settings carried into the game, the social buttons and
 * analytics events. Session runs the whole program once with its own prefs file and commands read
 * from standard input, returning what it printed; the other tests issue the same kinds of commands
 * through Do.
 */
using System.IO;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : Play
{
    static string Session(string prefs, string commands)
    {
        var output = new StringWriter();
        // Output is redirected before Main runs, so every printed line of the session lands in the
        // returned string.
        Engine.Output = output.WriteLine;
        System.Console.SetIn(new StringReader(commands));
        Program.Main(new[] { "--prefs", prefs });
        return output.ToString();
    }

    [Fact]
    public void FirstStartGivesCoinsAndTheFirstDroneAndLaterStartsKeepWhatWasSaved()
    {
        // GetTempFileName creates the file; deleting it keeps a unique path with no file, so the
        // first session opens with empty prefs as a first start.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Session(prefs, "click Canvas/btn_Store\nshow Canvas/Store Screen/txt_TotalCoin\nclick Canvas/Store Screen/Drones/Hawk/btn_Buy\n");
        Assert.Equal(1, PlayerPrefs.GetInt("D1"));
        Assert.Equal(1, PlayerPrefs.GetInt("EquipedD"));

        // The same path is passed again, so the second start reads the prefs the first one wrote;
        // only this session's output is checked.
        string second = Session(prefs, "click Canvas/btn_Store\nshow Canvas/Store Screen/txt_TotalCoin\n");
        Assert.Contains("Text \"50\"", second);
        Assert.Equal(1, PlayerPrefs.GetInt("D2"));
        File.Delete(prefs);
    }

    [Fact]
    public void PlayShowsTheLoadingScreenThenLoadsTheGameScene()
    {
        Do("click Canvas/btn_Play");
        Assert.True(At("Canvas/Loading Screen").activeInHierarchy);
        Assert.False(Printed("scene loaded: GameScene"));
        // The game scene loads only after a wait, not on the click itself.
        Do("wait 1");
        Assert.True(Printed("scene loaded: GameScene"));
        Assert.NotNull(GameManager.GM);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void LightAndQualityButtonsFlipAndTheGameAppliesThem()
    {
        Do("click Canvas/btn_Settings", "click Canvas/Settings Screen/btn_Light", "click Canvas/Settings Screen/btn_Quality");
        Assert.Equal("Soft Lights", TextAt("Canvas/Settings Screen/btn_Light/txt_Light"));
        Assert.Equal("Performance", TextAt("Canvas/Settings Screen/btn_Quality/txt_Quality"));

        // Reloading the menu shows the choices were kept; the game then applies them: effects off,
        // quality 0, the low explosion and no embers.
        Engine.Load("MenuScene");
        Assert.Equal("Soft Lights", TextAt("Canvas/Settings Screen/btn_Light/txt_Light"));
        Assert.Equal("Performance", TextAt("Canvas/Settings Screen/btn_Quality/txt_Quality"));

        StartRun();
        var camera = GameObject.Find("SCENE/Main Camera");
        Assert.False(camera.GetComponent<ColorCorrectionCurves>().enabled);
        Assert.False(camera.GetComponent<Antialiasing>().enabled);
        Assert.Equal(0, QualitySettings.level);
        Assert.Equal("explosionLow", ObjectPooling.OP.pooledParticle.name);
        Assert.False(At("SCENE/Embers").activeSelf);
    }

    [Fact]
    public void VolumesAreKeptWhenSettingsCloseAndTheGameAppliesThem()
    {
        Do("click Canvas/btn_Settings", "slide Canvas/Settings Screen/sld_Music 0.25", "slide Canvas/Settings Screen/sld_FX 0.5",
           "click Canvas/Settings Screen/btn_Close");
        Engine.Load("MenuScene");
        Assert.Equal(0.25f, Get<UnityEngine.UI.Slider>("Canvas/Settings Screen/sld_Music").value);
        Assert.Equal(0.5f, Get<UnityEngine.UI.Slider>("Canvas/Settings Screen/sld_FX").value);

        StartRun();
        Assert.Equal(0.25f, GameManager.GM.GetComponent<AudioSource>().volume);
        AudioManager.AM.AudioPlayer(0, 3f, 0.5f);
        // AudioPlayer's second argument shows up as the one-shot scale, printed after the source
        // volume of 0.25.
        Assert.True(Printed("sound: pickup at volume 0.25 x 3"));

        // Moving the music slider back to 1 on a later visit replaces the saved 0.25 in the next
        // run.
        Do("click UI/btn_Pause", "click UI/Pause Screen/btn_Menu", "click Canvas/btn_Settings", "slide Canvas/Settings Screen/sld_Music 1",
           "click Canvas/Settings Screen/btn_Close");
        StartRun();
        Assert.Equal(1, GameManager.GM.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void SocialButtonsOpenTheirPages()
    {
        Do("click Canvas/btn_Twitter", "click Canvas/btn_Facebook");
        Assert.True(Printed("open url: https://twitter.com/ExampleStudio"));
        Assert.True(Printed("open url: https://www.facebook.com/ExampleStudio/"));
    }

    [Fact]
    public void AnalyticsStartsAtLaunchAndSendsEachEvent()
    {
        Do("click Canvas/btn_Settings", "click Canvas/btn_Play");
        Assert.True(Printed("analytics: join_group content_type=User Opened Settings Page"));
        Assert.True(Printed("analytics: join_group content_type=User Is Playing"));
    }
}
