/*
 * Checks spending in the shop: fish searches paid with gold or diamonds, buying a locked fish and
 * repeating it in an oven, and buying, applying and keeping a store theme. Levels sums the level
 * of every fish, so a search that raises any one fish adds exactly one to it. Each purchase is
 * checked through the exact gold or diamonds left afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests(ServerFixture server) : base(server) { }

    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    static int Levels() { return Pd._fishDataList.Values.Sum(f => f.level); }

    [Fact]
    public void SearchRaisesAFishAndItsCostAndAReloadKeepsTheDraw()
    {
        StartShop();
        long gold = Pd.gold;
        int levels = Levels();
        Run("tap CollectionBtn", "tap SearchGoldBtn");
        // A gold search costs 1000, and label 51 then shows the next price, 1100.
        Assert.Equal(gold - 1000, Pd.gold);
        Assert.Equal(levels + 1, Levels());
        Assert.Equal("1100", Mn<UIMN>()._labelList[51].text);
        Run("tap SearchResultClose", "tap CollectionBtn", "tap SearchDiaBtn");
        // With no diamonds, the diamond search ends at the shortage notice instead of drawing.
        Assert.Equal(Localization.Get("DIA_LACK"), Mn<UIMN>()._noticeText.text);

        float total = Mn<CollectionMN>().totalGetRate;
        // The total get rate after reloading the data must equal the one before, so a reload
        // cannot change the draw's odds.
        Run("tap GM LoadData", "wait 8");
        Assert.Equal(total, Mn<CollectionMN>().totalGetRate);
    }

    [Fact]
    public void LockedFishIsBoughtWithDiamondsAndRepeatedByAnOven()
    {
        StartShop();
        // Five diamonds buy locked fish 2, raising it to level 1 and leaving 1, so the price is 4.
        Pd.diamond = 5;
        Run("tap Oven0.Item", "tap Recipe2", "tap NoticeYes");
        Assert.Equal(1, Pd._fishDataList[2].level);
        Assert.Equal(1, Pd.diamond);
        Run("tap SearchResultClose", "tap Oven0.Item", "tap RepeatFishBtn", "tap Recipe2", "tap NoticeOk");
        // Repeat mode sets fish type 2 on both the scene's oven and its saved oven data. The oven
        // upgrade after it must leave that type in place.
        Assert.Equal(2, Session.Find("Oven0").GetComponent<EmptyOvenMN>().currentMecroFishType);
        Assert.Equal(2, Pd._ovenSpaceDataDic[0].currentMecroFishType);
        Assert.Equal(CollectionMN.FishStoreMode.purchase, Mn<CollectionMN>()._fishStoreMode);
        Run("tap Oven0.Info", "tap OvenUpgradeBtn", "tap NoticeYes");
        Assert.Equal(2, Pd._ovenSpaceDataDic[0].currentMecroFishType);
    }

    [Fact]
    public void ThemeIsBoughtAppliedWithItsSkillAndKept()
    {
        StartShop();
        // 200000 gold is short for theme 4 but buys theme 2, which leaves 50000 and so costs
        // 150000.
        Pd.gold = 200000;
        Run("tap StoreBtn", "wait 0.5", "tap Store4", "tap StoreMN PurchaseStore");
        Assert.Equal(Localization.Get("GOLD_LACK"), Mn<UIMN>()._noticeText.text);
        Run("tap NoticeOk", "tap Store2", "tap StoreBuyBtn", "tap NoticeYes");
        Assert.Equal(50000, Pd.gold);
        Assert.Equal(2, Pd.currentStoreTheme);
        Assert.Equal(0.95f, Mn<StoreMN>().StoreSkin_Skill2(), 3);    // customers come 5% sooner
        // Choosing theme 0 and then reapplying the owned theme 2 charges nothing more and leaves
        // theme 2 current.
        Run("tap StoreBtn", "wait 0.5", "tap Store0", "tap StoreBuyBtn", "tap StoreBtn", "wait 0.5", "tap Store2", "tap StoreApplyBtn");
        Assert.Equal(2, Pd.currentStoreTheme);
        Assert.Equal(50000, Pd.gold);

        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn", "wait 6");
        // After relaunching, the theme's tile is shown and its store object still counts as
        // purchased.
        Assert.True(Session.Find("StoreTile2").activeSelf);
        Assert.True(Session.Find("Store2").GetComponent<StoreObjMN>().purchasedChk);
    }
}
