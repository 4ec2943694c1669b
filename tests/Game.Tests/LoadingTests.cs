using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    public LoadingTests(ServerFixture server) : base(server) { }

    [Fact]
    public void ANewShopIsKeptAndALaterLaunchFindsItAtOnce()
    {
        Run("wait 2.5");
        Assert.True(Engine.Find("IntroSlide0").activeSelf);
        StartShop("Keeper");
        Assert.Equal("Keeper", Mn<UIMN>()._labelList[58].text);
        long gold = GameData.Instance._playerData.gold;

        Game = Restart();
        Run("wait 2.5");
        Assert.False(Engine.Find("IntroSlide0").activeSelf);
        Run("wait 6", "tap StartBtn", "wait 3");
        Assert.False(Engine.Find("InputNamePopup").activeSelf);
        Assert.False(GameData.Instance._isNowTutorial);
        Assert.Equal(4, GameData.Instance._gameLoadingState);
        Assert.Equal("Keeper", Mn<UIMN>()._labelList[58].text);
        Assert.Equal(gold, GameData.Instance._playerData.gold);
    }

    [Fact]
    public void ATakenShopNameIsRefused()
    {
        StartShop("Taken");
        Game = Restart();
        System.IO.Directory.Delete(DataDir, true);
        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn", "wait 6", "tap StartBtn", "wait 3", "type NameInput Taken", "tap NameOkBtn", "wait 1");
        Assert.True(Mn<UIMN>()._noticePopupState);
        Assert.Equal("", Mn<ServerMN>()._nameInput.value);
        Run("tap NoticeOk", "type NameInput X", "tap NameOkBtn", "wait 1");
        Assert.True(Engine.Find("InputNamePopup").activeSelf);
    }

    [Fact]
    public void EachIncomeTickTakesTheDustDrainFromGold()
    {
        StartShop();
        GameData.Instance._playerData.playerFameLevel = 5;
        GameData.Instance._taxMN.ApplyTaxData(2, 0, 4500);
        var dust = Mn<MicrodustMN>();
        long gold = GameData.Instance._playerData.gold;
        Run("wait 3");
        int drain = dust._goldPerSec[dust.currnetGrade];
        Assert.True(drain < 0);
        Assert.InRange(GameData.Instance._playerData.gold, gold + 4 * drain, gold + 2 * drain);
        Assert.Contains(drain.ToString("N1"), Mn<UIMN>()._labelList[36].text);
    }
}
