/*
 * Covers how a run ends and continues: pause and resume, game over, the fail screen's offers to
 * continue by paying coins or watching an ad, the ten-second offer countdown, the results screen,
 * retry and quitting. xUnit builds a new instance for each test, so the constructor starts a fresh
 * run before each one; Pickups feeds coin and bolt counts straight to GameData.GD, and Die ends
 * the run. The asserted coin totals fit a bank of 250 at the start: four coins give 254, three
 * give 253 before the 25-coin price.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FailTests : Play
{
    public FailTests() => StartRun();

    static void Pickups(int coins, int bolts)
    {
        for (int i = 0; i < coins; i++) GameData.GD.CoinCounter();
        for (int i = 0; i < bolts; i++) GameData.GD.BoltCounter();
    }

    /// <summary>
    /// Formats the timer expected one second past the saved lastSec; lastSec 3 gives "00 : 04",
    /// with the minutes written as 00.
    /// </summary>
    static string TimeAfter(int second) => "00 : " + (second + 1).ToString("D2");

    [Fact]
    public void PauseBlursAndStopsTimeResumeUndoesItAndMenuLeavesTheRun()
    {
        Do("click UI/btn_Pause");
        Assert.True(Get<BlurOptimized>("SCENE/Main Camera").enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.True(At("UI/Pause Screen").activeSelf);
        // Five seconds paused leave the timer at its first second and spawn no rockets, since time
        // scale is held at zero.
        Do("wait 5");
        Assert.Equal("00 : 01", TextAt("UI/Toolbar/Timer"));
        Assert.Empty(ObjectPooling.OP.GetComponentsInChildren<Rocket>());

        Do("click UI/Pause Screen/btn_Resume");
        Assert.False(Get<BlurOptimized>("SCENE/Main Camera").enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.False(At("UI/Pause Screen").activeSelf);
        Assert.Equal(1, GameData.GD.gameState);

        Do("click UI/btn_Pause", "click UI/Pause Screen/btn_Menu");
        Assert.True(Printed("analytics: join_group content_type=User Pressed Pause Menu Button"));
        Assert.True(Printed("scene loaded: MenuScene"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverSwapsInTheDeadModelSlowsTimeBanksTheCoinsAndSkipOpensTheFailScreen()
    {
        Pickups(4, 0);
        Die();
        Assert.True(Player.transform.Find("maxDead").gameObject.activeSelf);
        Assert.False(Player.transform.Find("max").gameObject.activeSelf);
        Assert.False(At("UI/Left").activeSelf || At("UI/Right").activeSelf || At("UI/btn_Pause").activeSelf);
        Assert.True(At("UI/btn_Skip").activeSelf);
        Assert.Equal(0.3f, Time.timeScale);
        // The coins are banked at the moment of death, before the fail screen opens: 250 + 4 =
        // 254.
        Assert.Equal(254, PlayerPrefs.GetInt("data_totalCoinCount"));
        Assert.Equal("000254", TextAt("UI/Fail Screen/txt_TotalCoin"));
        Assert.True(Printed("analytics: post_score content_type=User Failed"));

        Do("click UI/btn_Skip");
        Assert.True(At("UI/Fail Screen").activeSelf);
        Assert.Equal("YOU SURVIVED 00 : 01", TextAt("UI/Fail Screen/txt_Time"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(At("UI/btn_Skip").activeSelf);
    }

    [Fact]
    public void TwoRocketsHittingInOneStepEndTheRunOnceAndTheOfferStillOpens()
    {
        Die(2);
        // lines holds the printed output; a single failure event for two hits shows the run ends
        // once.
        Assert.Single(lines, l => l.Contains("content_type=User Failed"));
        WaitUntil(() => At("UI/Fail Screen").activeSelf, 6);
        Do("wait 1");
        Assert.False(At("UI/Success Screen").activeSelf);
        Assert.True(At("UI/Fail Screen/btn_AdForContinue").activeSelf);
    }

    [Fact]
    public void PayingContinuesTheRunWithItsTimeAndPickupsAndTheNextOfferCostsMore()
    {
        Pickups(3, 3);
        Do("wait 2");
        Die();
        // No skip is clicked here; the fail screen opens by itself within six seconds.
        WaitUntil(() => At("UI/Fail Screen").activeSelf, 6);
        Assert.Equal("25", TextAt("UI/Fail Screen/btn_PayForContinue/txt_Price"));
        // Read before paying, since the continued run's timer resumes one second after it.
        int second = PlayerPrefs.GetInt("lastSec");
        Do("click UI/Fail Screen/btn_PayForContinue", "wait 0.1");
        Assert.True(Printed("analytics: join_group content_type=User Payed For Continue"));
        Assert.Equal(2, lines.Count(l => l == "scene loaded: GameScene"));
        Assert.Equal(253 - 25, PlayerPrefs.GetInt("data_totalCoinCount"));
        Assert.Equal(TimeAfter(second), TextAt("UI/Toolbar/Timer"));
        Assert.Equal("3", TextAt("IconToolbar/Canvas/txt_CoinCounter"));
        Assert.Equal("3", TextAt("IconToolbar/Canvas/txt_BoltCounter"));
        Assert.Equal(0.1f, Get<Scrollbar>("UI/Drone Panel/bar_Metal").size, 3);

        Die();
        WaitUntil(() => At("UI/Fail Screen").activeSelf, 6);
        // The second offer costs 50 after the first cost 25, and FailCount reaches 2 after both
        // payments.
        Assert.Equal("50", TextAt("UI/Fail Screen/btn_PayForContinue/txt_Price"));
        Do("click UI/Fail Screen/btn_PayForContinue", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("FailCount"));
    }

    [Fact]
    public void WatchingAnAdContinuesTheRunOnce()
    {
        Pickups(2, 2);
        Die();
        Do("click UI/btn_Skip");
        int second = PlayerPrefs.GetInt("lastSec");
        Do("click UI/Fail Screen/btn_AdForContinue", "wait 0.1");
        Assert.True(Printed("ad: rewardedVideo played to the end"));
        Assert.True(Printed("analytics: join_group content_type=User Watched Ad For Continue"));
        Assert.Equal(2, lines.Count(l => l == "scene loaded: GameScene"));
        Assert.Equal(TimeAfter(second), TextAt("UI/Toolbar/Timer"));
        Assert.Equal("2", TextAt("IconToolbar/Canvas/txt_CoinCounter"));
        Assert.Equal("2", TextAt("IconToolbar/Canvas/txt_BoltCounter"));
        Assert.Equal(252, PlayerPrefs.GetInt("data_totalCoinCount"));

        // With the bank emptied and the one ad continue already used, skipping after the second
        // death goes straight to the results.
        PlayerPrefs.SetInt("data_totalCoinCount", 0);
        Die();
        Do("click UI/btn_Skip");
        Assert.False(At("UI/Fail Screen").activeSelf);
        Assert.True(At("UI/Success Screen").activeSelf);
    }

    [Fact]
    public void WithoutTheCoinsOnlyTheAdIsOfferedThenTheRunEndsAtTheResultsWithItsBestScore()
    {
        // Six coins are below the 25-coin price, so only the ad button is offered; two seconds
        // into the run the failure reports score 3.
        PlayerPrefs.SetInt("data_totalCoinCount", 6);
        Do("wait 2");
        Die();
        Assert.True(Printed("analytics: post_score content_type=User Failed, score=3"));
        Do("click UI/btn_Skip");
        Assert.False(At("UI/Fail Screen/btn_PayForContinue").activeSelf);
        Do("click UI/Fail Screen/btn_AdForContinue", "wait 2");

        Die();
        WaitUntil(() => At("UI/Success Screen").activeSelf, 6);
        Assert.False(At("UI/Fail Screen").activeSelf);
        Assert.Equal(TextAt("UI/Toolbar/Timer"), TextAt("UI/Success Screen/Stats/txt_bestScore"));
        // The bank stays at 6 since no coins were picked up in either part of the run.
        Assert.Equal(6, PlayerPrefs.GetInt("data_totalCoinCount"));
    }

    [Fact]
    public void TheOfferCountsDownFromTenThenTheResultsShowTheRunAndTheAdDoublesItsCoins()
    {
        Pickups(5, 2);
        Do("wait 2");
        Die();
        Do("click UI/btn_Skip", "wait 1");
        // One second after skip the offer reads 09; after it reaches 00 the results still take up
        // to another 1.1 seconds to replace it.
        Assert.Equal("09", TextAt("UI/Fail Screen/txt_OfferTimer"));
        WaitUntil(() => TextAt("UI/Fail Screen/txt_OfferTimer") == "00", 10);
        Assert.False(At("UI/Success Screen").activeSelf);
        WaitUntil(() => At("UI/Success Screen").activeSelf, 1.1f);
        Assert.False(At("UI/Fail Screen").activeSelf);

        string stats = "UI/Success Screen/Stats/", time = TextAt("UI/Toolbar/Timer");
        Assert.Equal("+05", TextAt(stats + "txt_earnedCoin"));
        Assert.Equal("+02", TextAt(stats + "txt_earnedScrap"));
        Assert.Equal(time, TextAt(stats + "txt_surviveTime"));
        Assert.Equal(time, TextAt(stats + "txt_bestScore"));
        // 255 is the 250 bank plus the 5 coins; watching the ad adds another 5 for 260.
        Assert.Equal("000255", TextAt("UI/Success Screen/Toolbar/TotalCoin/img_Coin/txt_TotalCoin"));
        Assert.Equal("000002", TextAt("UI/Success Screen/Toolbar/TotalBolt/img_Bolt/txt_TotalBolt"));

        Do("click UI/Success Screen/btn_DoubleCoin");
        Assert.True(Printed("analytics: join_group content_type=User Watched Ad For Double Coin"));
        Assert.Equal("5 X 2 = 10 C", TextAt("UI/Success Screen/txt_DoubleCoin"));
        Assert.Equal("000260", TextAt("UI/Success Screen/Toolbar/TotalCoin/img_Coin/txt_TotalCoin"));
        Assert.Equal(260, PlayerPrefs.GetInt("data_totalCoinCount"));
        Assert.False(At("UI/Success Screen/btn_DoubleCoin").activeSelf);
    }

    [Fact]
    public void RetryShowsTheLoadingScreenAndStartsAFreshRun()
    {
        Die();
        // Eleven seconds after skip the ten-second offer has run out and the results are showing.
        Do("click UI/btn_Skip", "wait 11");
        Get<Button>("UI/Success Screen/btn_Retry").onClick.Invoke();
        Assert.True(At("UI/Loading Screen").activeSelf);
        Assert.True(Printed("analytics: join_group content_type=User Pressed Retry Button"));
        Do("wait 0.1");
        Assert.Equal(2, lines.Count(l => l == "scene loaded: GameScene"));
        Assert.Equal("00 : 01", TextAt("UI/Toolbar/Timer"));
        Assert.Equal("0", TextAt("IconToolbar/Canvas/txt_CoinCounter"));
    }

    [Fact]
    public void QuittingDuringARunClearsTheContinueFlags()
    {
        Die();
        Do("click UI/btn_Skip", "click UI/Fail Screen/btn_PayForContinue", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("FailCount"));
        // Quitting resets both continue flags to 0 in the prefs.
        Engine.Quit();
        Assert.Equal(0, PlayerPrefs.GetInt("FailCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdWatched"));
    }
}
