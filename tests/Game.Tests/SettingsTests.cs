/*
 * Checks settings that survive a restart, namely the language and the sound switches, and how the
 * back key behaves on each screen, up to quitting after the end ad. The language is first forced
 * through the GAME_LANGUAGE environment variable. The variable is cleared right after that launch
 * so later launches go by the saved choice.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    public SettingsTests(ServerFixture server) : base(server) { }

    [Fact]
    public void TheChosenLanguageChangesTheLabelsAndIsKept()
    {
        System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Japanese");
        Game = Restart();
        Run("wait 1");
        // The variable is cleared only after the first second of the relaunch has read it. Left
        // set, it would override the saved Korean choice that the final restart checks.
        System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        StartShop();
        Assert.Equal("Japanese", Localization.language);
        string before = Mn<UIMN>()._labelList[22].text;
        Run("tap OptionBtn", "tap LanguageBtn", "tap KoreanBtn");
        Assert.Equal("Korean", Localization.language);
        Assert.NotEqual(before, Mn<UIMN>()._labelList[22].text);
        // Label 22 shows the localized title of fame level 0. After the switch it must equal that
        // title's Korean text, not merely differ from the Japanese one.
        Assert.Equal(Localization.Get(GameData.Instance._fameDataDic[0].fameTitleCode), Mn<UIMN>()._labelList[22].text);

        Game = Restart();
        Run("wait 2.5");
        Assert.Equal("Korean", Localization.language);
    }

    [Fact]
    public void SoundOffIsKeptAndTheBackKeyLeavesClicksOff()
    {
        StartShop();
        // Turning both sound switches off disables the click and music sources and shows the off
        // marker. The relaunch must find both still disabled.
        Run("tap OptionBtn", "tap SoundBtn", "tap BgmBtn");
        var sound = Mn<SoundMN>();
        Assert.False(sound._click.enabled);
        Assert.False(sound._bgm.enabled);
        Assert.True(Engine.Find("SoundOff").activeSelf);

        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        sound = Mn<SoundMN>();
        Assert.False(sound._click.enabled);
        Assert.False(sound._bgm.enabled);

        while (GameData.Instance._noticeIndex.Count > 0) Run("tap NoticeMN ReadChk");
        // Backing out of the staff list must return to the recipe popup, which stays open, and
        // must not turn the click sound back on.
        Run("tap Oven0.Info", "wait 0.5", "tap RecipeStaffBtn", "wait 1", "back", "wait 0.5");
        Assert.True(Engine.Find("RecipePopup").activeSelf);
        Assert.False(sound._click.enabled);
    }

    [Fact]
    public void TheBackKeyClosesThenAsksAndQuitsAfterTheEndAd()
    {
        StartShop();
        // The first back closes the store popup and the second asks to quit. Answering No must
        // leave the game running.
        Run("tap StoreBtn", "back");
        Assert.False(Mn<UIMN>()._popupState);
        Run("back");
        Assert.True(Mn<UIMN>()._noticePopupState);
        Run("tap NoticeNo");
        Assert.False(Engine.QuitRequested);
        Run("tap AdsAdmob CallAds", "back", "tap NoticeYes", "wait 1");   // an interstitial seen before the end ad
        Assert.Contains("Ads: interstitial ad-interstitial shown", Log.ToString());
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheBackKeyFollowsTheScreenItIsOn()
    {
        StartShop();
        var back = Mn<BackKeyMN>();
        Run("tap Oven0.Info", "wait 0.5");
        // An oven's info screen sets the back-key state to oven_Staff_Manager. Back then closes
        // the recipe popup and returns the state to normal.
        Assert.Equal(BackKeyMN.BackKeyState.oven_Staff_Manager, back._backKeyState);
        Run("back");
        Assert.False(Engine.Find("RecipePopup").activeSelf);
        Assert.Equal(BackKeyMN.BackKeyState.normal, back._backKeyState);

        Run("tap MicrodustBtn", "tap DustMonitorBtn");
        Assert.Equal(BackKeyMN.BackKeyState.microdustRegion, back._backKeyState);
        Run("back");
        Assert.False(Engine.Find("MDLocalPopup").activeSelf);

        // During the tutorial, back asks whether to end it. A second back only closes that
        // question, and the tutorial keeps running.
        Run("tap OptionBtn", "tap TutorialStartBtn", "tap NoticeYes", "wait 3", "back");
        Assert.Equal(BackKeyMN.BackKeyState.tutorial, back._backKeyState);
        Assert.Equal(Localization.Get("TUTO_END_CHK"), Mn<UIMN>()._noticeText.text);
        Run("back");
        Assert.False(Mn<UIMN>()._noticePopupState);
        Assert.True(GameData.Instance._isNowTutorial);
    }
}
