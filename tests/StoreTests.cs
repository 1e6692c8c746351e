/*
 * Opens the store from the main menu and checks its tabs, item panels, buying, equipping and
 * upgrading through clicks, shown text, colours and PlayerPrefs. Each test boots fresh through
 * Play and then clicks btn_Store, so it starts on the Drones tab with the starting total of 250
 * coins that the buying test shows. Some tests set PlayerPrefs before a tab click, and the new
 * values appear once that click reloads the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Play
{
    const string Store = "Canvas/Store Screen/";

    public StoreTests() => Do("click Canvas/btn_Store");

    static string Coins => TextAt(Store + "txt_TotalCoin");
    /// <summary>
    /// Uses activeInHierarchy, so anything inside a hidden tab counts as not shown even if its own
    /// flag is on.
    /// </summary>
    static bool Shown(string path) => At(Store + path).activeInHierarchy;

    [Fact]
    public void TabsShowTheirDescriptionAndColoursAndUnlockWithWhatTheyNeed()
    {
        Assert.True(Shown("Drones"));
        Assert.StartsWith("Drones constantly follows", TextAt(Store + "txt_TabDescription"));
        Assert.False(Get<Button>(Store + "Tabs/btn_A2").interactable);
        Assert.True(Shown("Tabs/btn_A2/img_Lock"));

        Do("click " + Store + "Tabs/btn_A1");
        Assert.False(Shown("Drones"));
        Assert.True(Shown("Attachment 1"));
        Assert.Equal("ATTACHMENT 1 : REQUIRES 10 METAL SCRAPS TO ACTIVATE", TextAt(Store + "txt_TabDescription"));
        // The selected tab gets a 41,41,41 image and an orange 226,130,37 label; an unselected one
        // goes back to an 80,80,80 image and a 47,47,47 label, as the Clothing tab shows after A1
        // is selected again.
        Assert.Equal((Color)new Color32(41, 41, 41, 255), Get<Image>(Store + "Tabs/btn_A1").color);
        Assert.Equal((Color)new Color32(226, 130, 37, 255), Get<Text>(Store + "Tabs/btn_A1/label").color);
        Assert.Equal((Color)new Color32(80, 80, 80, 255), Get<Image>(Store + "Tabs/btn_Drones").color);
        Do("click " + Store + "Tabs/btn_Clothing");
        Assert.Equal((Color)new Color32(226, 130, 37, 255), Get<Text>(Store + "Tabs/btn_Clothing/label").color);
        Do("click " + Store + "Tabs/btn_A1");
        Assert.Equal((Color)new Color32(80, 80, 80, 255), Get<Image>(Store + "Tabs/btn_Clothing").color);
        Assert.Equal((Color)new Color32(47, 47, 47, 255), Get<Text>(Store + "Tabs/btn_Clothing/label").color);

        Do("click " + Store + "Tabs/btn_A2");
        // Clicking a disabled button only prints "<path> is not interactable"; after Rapid Fire is
        // bought and equipped, the same click opens Attachment 2.
        Assert.Contains(Store + "Tabs/btn_A2 is not interactable", lines);
        Do("click " + Store + "Attachment 1/Rapid Fire/btn_Buy", "click " + Store + "Attachment 1/Rapid Fire/btn_Equip", "click " + Store + "Tabs/btn_A2");
        Assert.True(Shown("Attachment 2"));
        Assert.Equal("ATTACHMENT 2 : REQUIRES 20 METAL SCRAPS TO ACTIVATE", TextAt(Store + "txt_TabDescription"));

        Do("click " + Store + "btn_Close");
        Assert.False(At(Store.TrimEnd('/')).activeSelf);
    }

    [Fact]
    public void PanelsShowEachItemAndTheUpgradeCostForItsLevel()
    {
        Assert.Equal("Hawk", TextAt(Store + "Drones/Hawk/txt_Title"));
        Assert.Equal("200", TextAt(Store + "Drones/Hawk/btn_Buy/txt_Cost"));
        Assert.Equal("Hawk", Get<Image>(Store + "Drones/Hawk/img_Item").sprite.name);

        Do("click " + Store + "Tabs/btn_Clothing");
        Assert.Equal("Cap", TextAt(Store + "Clothing/Cap/txt_Title"));
        Assert.Equal("30", TextAt(Store + "Clothing/Cap/btn_Buy/txt_Cost"));

        // Set before the A1 click so the panel reads level 2 for Side Shot, giving an upgrade cost
        // of 180, while Rapid Fire, left at its default level, shows 50.
        PlayerPrefs.SetInt("LA1_2", 2);
        Do("click " + Store + "Tabs/btn_A1");
        Assert.Equal("Fires to the side for a while.", TextAt(Store + "Attachment 1/Side Shot/txt_Description"));
        Assert.Equal("180", TextAt(Store + "Attachment 1/Side Shot/btn_Upgrade/txt_Cost"));
        Assert.Equal("50", TextAt(Store + "Attachment 1/Rapid Fire/btn_Upgrade/txt_Cost"));
        Assert.Equal("10", TextAt(Store + "Attachment 1/Side Shot/Activate/txt_Value"));
        Assert.Equal("5", TextAt(Store + "Attachment 1/Side Shot/Recharge/txt_Value"));
    }

    [Fact]
    public void BuyingTakesTheCostOnlyWhenTheCoinsAreThere()
    {
        Do("click " + Store + "Drones/Titan/btn_Buy");
        // Titan costs more than the 250 coins, so nothing is taken and its buy button stays;
        // Hawk's 200 then leaves 50, and Cap's 30 leaves 20, which is also saved to
        // data_totalCoinCount.
        Assert.Equal("250", Coins);
        Assert.True(Shown("Drones/Titan/btn_Buy"));

        Do("click " + Store + "Drones/Hawk/btn_Buy");
        Assert.Equal("50", Coins);
        Assert.False(Shown("Drones/Hawk/btn_Buy"));
        Assert.True(Shown("Drones/Hawk/btn_Equip"));
        Assert.True(Printed("analytics: join_group content_type=Hawk"));

        Do("click " + Store + "Tabs/btn_Clothing", "click " + Store + "Clothing/Cap/btn_Buy");
        Assert.Equal("20", Coins);
        Assert.Equal(20, PlayerPrefs.GetInt("data_totalCoinCount"));
        Assert.True(Shown("Clothing/Cap/btn_Equip"));
        Assert.True(Printed("analytics: join_group content_type=Cap"));
    }

    [Fact]
    public void EquippingMarksTheItemAndShowsItInThePreview()
    {
        Do("click " + Store + "Drones/Hawk/btn_Buy", "click " + Store + "Drones/Hawk/btn_Equip");
        Assert.Equal("Equiped", TextAt(Store + "Drones/Hawk/btn_Equip/label"));
        Assert.Equal("Equip", TextAt(Store + "Drones/Sparrow/btn_Equip/label"));
        Assert.Equal("Hawk", Get<Image>(Store + "Preview/img_Drone").sprite.name);
        // Hawk is saved as equipped drone 2, and Sparrow's button returns to Equip.
        Assert.Equal(2, PlayerPrefs.GetInt("EquipedD"));
        Assert.True(Printed("analytics: join_group content_type=Hawk"));
        Assert.False(Shown("Preview/img_A1"));

        Do("click " + Store + "Tabs/btn_Clothing", "click " + Store + "Clothing/Cap/btn_Buy", "click " + Store + "Clothing/Cap/btn_Equip");
        Assert.Equal("Cap", Get<Image>(Store + "Preview/img_Clothing").sprite.name);
    }

    [Fact]
    public void UpgradingTakesItsCostRaisesTheLevelToThreeAndReloadsTheOpenPanel()
    {
        PlayerPrefs.SetInt("data_totalCoinCount", 149);
        string panel = Store + "Attachment 1/Rapid Fire/";
        // With 149 coins the purchase takes 100, leaving 49, which is below the 50 upgrade cost,
        // so the upgrade is refused and the level text stays "Level ".
        Do("click " + Store + "Tabs/btn_A1", "click " + panel + "btn_Buy", "click " + panel + "btn_Upgrade");
        Assert.Equal("49", Coins);
        Assert.Equal("Level ", TextAt(panel + "Level/txt_Level"));

        PlayerPrefs.SetInt("data_totalCoinCount", 1000);
        // At 1000 coins one upgrade costs 50, leaving 950, and reaches level 1, lighting the first
        // level image white while the second stays grey.
        Do("click " + panel + "btn_Upgrade");
        Assert.Equal("Level 1 ", TextAt(panel + "Level/txt_Level"));
        Assert.Equal(Color.white, Get<Image>(panel + "Level/img_Level1").color);
        Assert.Equal((Color)new Color32(124, 124, 124, 255), Get<Image>(panel + "Level/img_Level2").color);
        Assert.Equal("100", TextAt(panel + "btn_Upgrade/txt_Cost"));
        Assert.Equal("950", Coins);

        // Two more upgrades cost 100 and then 150 (950 − 250 = 700) and reach level 3.
        Do("click " + panel + "btn_Upgrade", "click " + panel + "btn_Upgrade");
        // Called directly at level 3 it must change nothing: the coins stay at 700 and the upgrade
        // button is hidden.
        StoreManager.SM.UpgradeA1(1);
        Assert.Equal("Level 3 ", TextAt(panel + "Level/txt_Level"));
        Assert.Equal(3, PlayerPrefs.GetInt("LA1_1"));
        Assert.Equal("700", Coins);
        Assert.False(Shown("Attachment 1/Rapid Fire/btn_Upgrade"));
        // No printed line may contain "has no receiver" at any point in the upgrade sequence.
        Assert.False(Printed("has no receiver"));
    }
}
