/*
 * These tests cover tax and bankruptcy. GoBroke spends all gold and checks that the bankruptcy
 * popup opens. From there the tests check the reopen path, the ad revival, the weekly closing of
 * the books and the income counted for a sale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TaxTests : GameTest
{
    public TaxTests(ServerFixture server) : base(server) { }

    void GoBroke()
    {
        // Spends exactly the current gold, leaving 0. After 11 seconds the bankruptcy choice must
        // be showing.
        GameData.Instance._gm.GoldGet(-(int)GameData.Instance._playerData.gold);
        Run("wait 11");
        Assert.True(Engine.Find("BankurupcySelectPopup").activeSelf);
    }

    [Fact]
    public void ABrokeShopStartsOverWithTheGrantAndTheStaffItKeeps()
    {
        StartShop();
        Run("tap StaffBtn", "tap StaffTabInterview", "tap GotchaNormalBtn", "tap NoticeYes", "wait 3", "tap StaffHireBtn", "wait 1", "tap UIMN HomeScene");
        // The one hired staff is recorded here, so the test can check it stays purchased after
        // starting over.
        int kept = GameData.Instance._staffMN._getStaffList[0].GetComponent<StaffListObj>().index;
        int restarts = GameData.Instance._playerData._bankurupcyCount;
        Run("tap TaxBtn");
        Assert.Equal(Mn<TaxMN>()._totalIncome.ToString(), Mn<UIMN>()._labelList[29].text);
        Run("tap UIMN HomeScene");

        GoBroke();
        // Reopening picks slot 0 and the staff choice. It counts one more bankruptcy and sets gold
        // to the reopen grant of fame entry 0.
        Run("tap BankurupcyRestartBtn", "tap ReopenSlot0", "tap ReopenStaffChoiceBtn", "tap BankurupcyOkBtn", "wait 1");
        Assert.Equal(restarts + 1, GameData.Instance._playerData._bankurupcyCount);
        Assert.Equal(GameData.Instance._fameDataDic[0].reopenHelpGold, GameData.Instance._playerData.gold);
        Assert.True(GameData.Instance._playerData._staffDataList[kept].purchased);
        Assert.False(Mn<UIMN>()._popupState);
    }

    [Fact]
    public void AnAdRevivesABrokeShop()
    {
        StartShop();
        GoBroke();
        Run("tap BankurupcyAdsBtn", "wait 1");
        Assert.Equal(Mn<TaxMN>()._adsRivivalGold, GameData.Instance._playerData.gold);
        Assert.False(Engine.Find("BankurupcySelectPopup").activeSelf);
        // The revival must leave the game unpaused.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AWeekOfPlayClosesTheBooksAndTurnsTheCalendar()
    {
        StartShop();
        var tax = Mn<TaxMN>();
        int week = tax._countWeek;
        GameData.Instance._gm.GoldGet(500);
        Run("wait 15");
        // 15 seconds is too short to close a week; the further 180 are enough.
        Assert.Equal(week, tax._countWeek);
        Run("wait 180");
        // The week wraps at 4, so week 3 turns to 0. Income is reset and the saved week matches
        // the counter.
        Assert.Equal((week + 1) % 4, tax._countWeek);
        Assert.Equal(tax._countWeek, GameData.Instance._playerData.currentWeek);
        Assert.Equal(0, tax._totalIncome);
    }

    [Fact]
    public void ASaleIsCountedOnceInTheBooks()
    {
        StartShop();
        int income = Mn<TaxMN>()._totalIncome;
        Run("tap OrderMN TimerReset", "tap OrderMN AddOrderObj", "wait 4.5", "tap Oven0.Item", "tap Recipe1", "wait 2",
            "tap Oven0.Item", "wait 5", "tap Oven0.Item", "wait 3", "tap TaxBtn");
        // One served order adds 75 to income, once only, even though the oven is tapped several
        // times.
        Assert.Equal((income + 75).ToString(), Mn<UIMN>()._labelList[29].text);
    }
}
