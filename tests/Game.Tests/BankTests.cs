/*
 * Drives the bank screens through scripted taps and waits, then checks the player data and labels
 * that result. It covers a loan's interest and repayment, diamonds traded for gold and the banner
 * toggle, paid purchases, and sponsor videos with their daily count.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class BankTests : GameTest
{
    public BankTests(ServerFixture server) : base(server) { }

    /// <summary>
    /// Read through GameData.Instance on every use, so after Restart it reaches the reloaded data.
    /// </summary>
    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    static string Text(string name) { return Engine.Find(name).GetComponent<UILabel>().text; }

    [Fact]
    public void ALoanIsGrantedChargedOnItsTimerAndRepaid()
    {
        StartShop();
        long gold = Pd.gold;
        Run("tap BankBtn", "tap BankLoanTab", "tap BankLoan1");
        Assert.Equal("Interest: simple 10%", Text("BankLoan1.Rate"));
        Run("tap BankLoanTakeBtn", "tap NoticeYes");
        Assert.Equal("You took out the Medium Loan.", Mn<UIMN>()._noticeText.text);
        Assert.Equal(gold + 50000, Pd.gold);
        Assert.Equal(0, Pd.creaditPoint);
        // 10% simple interest on the 50000 loan: 50000 × 0.1 = 5000.
        Assert.Equal("5000", Text("BankLoanTimer.Charge"));

        Run("tap NoticeOk", "wait 31");
        Assert.Equal(2, Pd.interestCount);
        // Two charges came due within 31 seconds; simple interest adds 5000 each, giving 10000.
        Assert.Equal("10000", Text("BankLoanTimer.Charge"));
        gold = Pd.gold;
        Run("tap BankBtn", "tap BankLoanTab", "tap BankLoanRepayBtn");
        // Repaying takes principal and interest together: 50000 + 10000 = 60000.
        Assert.Equal(gold - 60000, Pd.gold);
        Assert.False(Pd.nowLoan);
    }

    [Fact]
    public void DiamondsBuyGoldAndTheBottomBannerTurnsOnAndOff()
    {
        StartShop();
        // Exactly the price of BankGold1, so the trade leaves 0 diamonds.
        Pd.diamond = 10;
        long gold = Pd.gold;
        Run("tap BankBtn", "tap BankSponsorTab", "tap BankGold1", "tap NoticeYes");
        Assert.Equal(gold + 15000, Pd.gold);
        Assert.Equal(0, Pd.diamond);

        Run("tap NoticeOk", "tap BankBannerOnBtn");
        Assert.True(Pd.bottomAdsOnOff);
        Assert.Equal("Bottom ad: ON", Text("BankBottomAdsState"));
        Assert.Contains("Ads: banner ad-banner shown", Log.ToString());
        Run("tap BankBannerOffBtn");
        Assert.False(Pd.bottomAdsOnOff);
        Assert.True(Engine.Find("BankBannerOnBtn").activeSelf);
    }

    [Fact]
    public void PurchasesFailUnpaidAndAPaidOneIsGrantedOnceTheServerValidatesIt()
    {
        StartShop();
        Run("tap BankBtn", "tap BankDia0");
        Assert.Equal("The purchase failed.", Mn<UIMN>()._noticeText.text);
        Assert.Equal(0, Pd.diamond);

        // PayForTests is static, so the finally block clears it even if a step throws, which keeps
        // it from carrying into later tests.
        StandInBilling.PayForTests = true;
        try { Run("tap NoticeOk", "tap BankDiaPlus1", "wait 0.5"); }
        finally { StandInBilling.PayForTests = false; }
        Assert.Equal(110, Pd.diamond);
        Assert.False(Pd._onePlusOneDia[1]);
        Assert.False(Engine.Find("BankDiaPlus1").activeSelf);
    }

    [Fact]
    public void ASponsorAdPaysByItsTypeUnlessClosedEarlyAndTheCountResetsNextDay()
    {
        StartShop();
        long gold = Pd.gold;
        Pd._reserachLevel[4] = 3;   // the sponsor research: 2 gold more a level
        Run("tap BankBtn", "tap BankSponsorTab", "tap BankSponsorGoldBtn", "tap NoticeYes", "wait 0.5");
        // Sponsor gold at research level 3: 5000 + 3 × 2 = 5006, and one of the ten free ads is
        // used.
        Assert.Equal(gold + 5006, Pd.gold);
        Assert.Equal(9, Pd.dailyFreeAdsCount);
        Assert.Equal("Free ads left today: 9", Text("BankFreeGoldAds"));

        // From here on videos close before their reward, so the next sponsor ad pays nothing.
        RewardBasedVideoAd.CloseBeforeReward = true;
        Run("tap BankSponsorGoldBtn", "tap NoticeYes", "wait 1");
        Assert.Equal(gold + 5006, Pd.gold);
        Assert.Equal(9, Pd.dailyFreeAdsCount);
        Run("tap AdsManager RewardCoin", "wait 1");     // a reward of its own kind, not the sponsor's gold again
        Assert.Equal(gold + 5006, Pd.gold);
        Assert.Equal(4, Mn<StaffMN>()._listInterviewer.Count);

        // Back-dating the daily check by a day and saving it before Restart makes the reloaded
        // game start a new day, which resets the count to 10.
        Pd._dailyChkTime = DateTime.UtcNow.AddDays(-1).Ticks;
        GameData.Instance.SaveData();
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.Equal(10, Pd.dailyFreeAdsCount);
    }
}
