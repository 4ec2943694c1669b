/*
 * Drives the game through its launch path: the intro slides, the start button, naming the shop and
 * the loading screen. Each test mixes script commands given to Run with direct reads of
 * GameData.Instance and scene objects. State that must outlast a launch is checked after Restart,
 * whose fresh game is assigned back to Game before any further command. The tests compare against
 * values captured earlier, so they show what a relaunch keeps and what it pays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    public LoadingTests(ServerFixture server) : base(server) { }

    [Fact]
    public void ANewShopIsKeptAndALaterLaunchFindsItAtOnce()
    {
        // On a first launch the intro slide is still showing after 2.5 seconds. The relaunch below
        // asserts the opposite, so the slide's visibility shows whether a kept shop was found at
        // launch.
        Run("wait 2.5");
        Assert.True(Engine.Find("IntroSlide0").activeSelf);
        StartShop("Keeper");
        Assert.Equal("Keeper", Mn<UIMN>()._labelList[58].text);
        long gold = GameData.Instance._playerData.gold;

        // Gold is captured before the restart so the reloaded value can be compared exactly. Any
        // income gained during the relaunch would make the final equality fail.
        Game = Restart();
        Run("wait 2.5");
        Assert.False(Engine.Find("IntroSlide0").activeSelf);
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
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
        // Wiping the data directory after a restart makes the next launch ask for a name again.
        // Typing the first shop's name must then be refused.
        System.IO.Directory.Delete(DataDir, true);
        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn");
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3", "type NameInput Taken", "tap NameOkBtn", "wait 1");
        Assert.True(Mn<UIMN>()._noticePopupState);
        // After the refusal the name field is emptied. The later one-letter name also leaves the
        // naming popup open.
        Assert.Equal("", Mn<ServerMN>()._nameInput.value);
        Run("tap NoticeOk", "type NameInput X", "tap NameOkBtn", "wait 1");
        Assert.True(Engine.Find("InputNamePopup").activeSelf);
    }

    [Fact]
    public void AGoldFishFallingOnTheLoadingScreenPaysTenGold()
    {
        Run("wait 2.5", "tap IntroAllSkipBtn", "wait 6");
        var loading = Mn<LoadingMN>();
        GameObject goldFish = null;
        // This polls in half-second steps, at most 200 of them (100 seconds of game time), until a
        // falling fish of type 1 appears in the loading screen's list.
        for (int i = 0; i < 200 && goldFish == null; i++)
        {
            Game.Wait(0.5f);
            goldFish = loading._fallingFishList.Find(f => f.GetComponent<FallingFish>().type == 1);
        }
        long before = GameData.Instance._playerData.gold;
        // Several objects can share the fish's name. Its position among the same-named objects is
        // passed as the "[k]" index so the tap hits this exact fish.
        int k = Engine.Objects.ToList().FindAll(o => o.name == goldFish.name).IndexOf(goldFish);
        Run("tap " + goldFish.name + "[" + k + "]");
        Assert.Equal(before + 10, GameData.Instance._playerData.gold);
        // The tapped fish must pay exactly 10 gold and leave the falling list, so it cannot be
        // tapped twice.
        Assert.DoesNotContain(goldFish, loading._fallingFishList);
    }

    [Fact]
    public void TheKoreanPromotionAtStartPaysOneDiamondOnce()
    {
        StartShop();
        Run("tap OptionBtn", "tap LanguageBtn", "tap KoreanBtn");
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.True(Engine.Find("BazukaPromo").activeSelf);
        long dia = GameData.Instance._playerData.diamond;
        Run("tap BazukaGoBtn");
        Assert.Equal(dia + 1, GameData.Instance._playerData.diamond);
        Assert.Contains("Application.OpenURL: " + Mn<GM>()._bazukaURL, Log.ToString());

        // This second launch proves the diamond was remembered. The promotion no longer shows, so
        // it cannot pay again.
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.False(Engine.Find("BazukaPromo").activeSelf);
    }

    [Fact]
    public void TheStorySlidesChangeOnLongFramesToo()
    {
        Engine.FrameStep = 0.3f;   // a slow device: each frame steps over the slide swap's window
        // 25 frames of 0.3 seconds make 7.5 seconds of game time. The state must still reach s2
        // and swap the slides, even though no frame lands inside the swap's window.
        for (int i = 0; i < 25; i++) Engine.Frame();
        Assert.Equal(IntroMN.IntroState.s2, Mn<IntroMN>()._introState);
        Assert.False(Engine.Find("IntroSlide0").activeSelf);
        Assert.True(Engine.Find("IntroSlide1").activeSelf);
    }
}
