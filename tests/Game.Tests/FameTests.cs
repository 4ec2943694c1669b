/*
 * Sets fame and dust values on the player data directly, then plays the shop through scripted taps
 * and waits. It checks fame levels and their one-time rewards, the dust grade's gold drain and its
 * cleaning, and the blessing's ten-second window.
 */
using UnityEngine;
using Xunit;

public class FameTests : GameTest
{
    public FameTests(ServerFixture server) : base(server) { }

    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    [Fact]
    public void ServedReputationRaisesTheLevelAndItsRewardPaysOnce()
    {
        StartShop();
        // Ninety points, so the one fish served below lifts the player to fame level 1.
        Pd.totalFameExp = 90;
        Run("tap OrderMN TimerReset", "tap OrderMN AddOrderObj", "wait 4.5",
            "tap Oven0.Item", "tap Recipe1", "wait 5", "tap Oven0.Item", "wait 5", "tap Oven0.Item", "wait 2");
        Assert.Equal(1, Pd.playerFameLevel);
        var fame = Mn<FamousMN>();
        Assert.Equal(Localization.Get("FAME_TITLE_0"), fame._famousPopupInfoLabel[0].text);
        Assert.Equal(Localization.Get("FAME_TITLE_1"), fame._famousPopupInfoLabel[3].text);
        Assert.Equal("120", Mn<UIMN>()._labelList[21].text);
        Assert.Equal(120, GameData.Instance._currentSellCount);

        long dia = Pd.diamond;
        // The second tap on the same reward pays nothing because getReward is already set, so one
        // diamond is paid in all.
        Run("wait 1", "tap FameChangeClose", "wait 0.5", "tap FameBtn", "tap Fame1.Reward", "tap Fame1.Reward");
        Assert.Equal(dia + 1, Pd.diamond);
        Assert.True(Pd._famousDataList[1].getReward);
    }

    [Fact]
    public void DustGradeSetsTheDrainAndIsCleanedByGoldDiamondAdAndMonitor()
    {
        StartShop();
        Pd.totalFameExp = 1500;
        Run("tap FamousMN CalculatePlayerFameous 0");   // fame level 5: the dust now costs gold
        // The third argument adds dust here; 4500 of it puts the grade at 3.
        Mn<TaxMN>().ApplyTaxData(2, 0, 4500);
        Assert.Equal("3", Mn<MicrodustMN>()._currentMicrodustGradeNum.text);
        Run("wait 1.1");
        // A tick later the drain label shows −10.0 for grade 3.
        Assert.EndsWith("-10.0", Mn<UIMN>()._labelList[36].text);

        Run("tap MicrodustBtn", "tap DustGoldBtn");
        Assert.Equal(4000, Pd.microDust, 3);
        Pd.diamond = 0;
        Run("tap DustDiaBtn");
        Assert.Equal(Localization.Get("DIA_LACK"), Mn<UIMN>()._noticeText.text);
        Pd.diamond = 1;
        // With one diamond the clean is offered and confirmed, taking the dust to 2000.
        Run("tap NoticeOk", "tap DustDiaBtn", "tap NoticeYes");
        Assert.Equal(2000, Pd.microDust, 3);
        Run("tap DustAdsBtn", "tap NoticeYes", "wait 2");
        Assert.Equal(1600, Pd.microDust, 3);

        Mn<TaxMN>().ApplyTaxData(2, 0, 3400);           // 5000: grade 3 again
        Run("tap MicrodustBtn", "tap DustMonitorBtn", "tap Region3", "tap NoticeOk", "wait 2.2");
        // Monitoring region 3 gives a 0.2 buff, cutting the drain to 10 × (1 − 0.2) = 8.
        Assert.Equal(0.2f, GameData.Instance._nowDustGradeValue.buff);
        Assert.EndsWith("-8.0", Mn<UIMN>()._labelList[36].text);

        Mn<TaxMN>().ApplyTaxData(2, 0, 20000);          // past the top grade
        Assert.True(Mn<TaxMN>()._isBankruptcy);
    }

    [Fact]
    public void BlessingAppearsForTenSecondsAndIsChosen()
    {
        StartShop();
        Run("tap GodBlessMN UpTimer", "tap GodBlessMN UpTimer", "wait 0.2");
        Assert.True(Session.Find("GodBlessEffect").activeSelf);
        // Once its ten seconds are past, the blessing hides and a new delay between 30 and 120
        // seconds is set.
        Run("wait 10.5");
        Assert.False(Session.Find("GodBlessEffect").activeSelf);
        Assert.InRange(Pd.godBlessDelayTimerLimit, 30f, 120f);

        long gold = Pd.gold;
        Run("tap GodBlessMN UpTimer", "tap GodBlessMN UpTimer", "wait 0.2", "tap GodBlessEffect", "tap GodBlessChoice1", "tap GodBlessAdsBtn", "wait 2");
        // The ad reward of choice 1 pays 5000 gold and returns the blessing to waiting.
        Assert.Equal(gold + 5000, Pd.gold);
        Assert.Equal(GodBlessMN.GodBlessState.waiting, Mn<GodBlessMN>()._godBlessState);
        Run("back");
        Assert.True(Mn<UIMN>()._noticePopupState);   // the back key is normal again: it asks to quit
    }
}
