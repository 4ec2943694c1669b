/*
 * Exercises the game against the test server: notices, coupons, the ranking, mailbox rewards and
 * referral codes, the version and blacklist checks, a cross-promotion, and parsing server values
 * under a comma-decimal culture. Server sends requests as another device would, built on the
 * game's own server URL. Several tests point ServerMN._url at a "/down" path to make the next
 * request fail, then restore it. Pd, Text and Notice read the current player data, a UILabel's
 * text and the notice popup's text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    public ServerTests(ServerFixture server) : base(server) { }

    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    static string Text(string name) { return Engine.Find(name).GetComponent<UILabel>().text; }

    static string Notice { get { return GameData.Instance._uiMN._noticeText.text; } }

    /// <summary>A request to the game server as another device makes it (a form POST when fields are given).</summary>
    static JsonElement Server(string path, string fields = null)
    {
        // The path is appended after a slash to the game's configured URL, so a test that has
        // altered _url also redirects these requests.
        string url = GameData.Instance._serverMN._url + "/" + path;
        // When fields are given, their UTF-8 bytes become the POST body; otherwise a plain GET is
        // made. The reply text is parsed as JSON, and Parse throws on a reply that is not JSON.
        var w = fields == null ? new WWW(url) : new WWW(url, Encoding.UTF8.GetBytes(fields));
        return JsonDocument.Parse(w.text).RootElement;
    }

    [Fact]
    public void NoticesShowOnceThenTheGameRunsOn()
    {
        StartShop();
        // Notice 1 is recorded as seen during the first start, which is why the relaunch below
        // finds nothing left to show. A time scale of 1 and the normal back-key state show the
        // notice did not leave the game paused.
        Assert.Contains(1, Pd._noticeSaveDataList);
        Assert.False(Engine.Find("ServerNotice").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(BackKeyMN.BackKeyState.normal, Mn<BackKeyMN>()._backKeyState);

        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.Empty(GameData.Instance._noticeIndex);
        Assert.False(Engine.Find("ServerNotice").activeSelf);
    }

    [Fact]
    public void CouponsAreRefusedOrConfirmedAndPaidOnce()
    {
        StartShop();
        Run("tap OptionBtn", "type CouponInput abc", "tap OptionCouponBtn");
        Assert.Equal("This coupon code is not valid.", Notice);
        long gold = Pd.gold;
        // The wait lets the server's reply arrive before the confirmation text is read. The
        // malformed code before it gets its refusal with no wait.
        Run("tap NoticeOk", "type CouponInput WELCOMEGOLD", "tap OptionCouponBtn", "wait 0.2");
        Assert.Equal("Coupon: 10000 Gold. Receive it now?", Notice);
        Run("tap NoticeYes", "tap NoticeOk");
        Assert.Equal(gold + 10000, Pd.gold);
        // Redeeming the same code again gets the already-used message and pays nothing more.
        Run("type CouponInput WELCOMEGOLD", "tap OptionCouponBtn", "wait 0.2");
        Assert.Equal("This coupon was already used.", Notice);
        Assert.Equal(gold + 10000, Pd.gold);
    }

    [Fact]
    public void TheRankingShowsTheTopWithMyRankAndKeepsItUntilItsRefresh()
    {
        StartShop("Ranked");
        var server = Mn<ServerMN>();
        string url = server._url;
        Run("tap OptionBtn", "tap OptionRankBtn");     // the stats upload goes out at the tap
        server._url = url + "/down";                   // then the server refuses the ranking
        Run("wait 2");
        // A refused ranking request must still clear the loading indicator, or the screen would
        // stay blocked.
        Assert.False(GameData.Instance._loadingDelay.loadingState);
        server._url = url;
        Run("tap OptionRankBtn", "wait 2");
        Assert.True(Engine.Find("RankPopup").activeSelf);
        RankObj mine = server._rankList.Select(r => r.GetComponent<RankObj>()).Single(r => r.nickname == "Ranked");
        Assert.Equal("My rank: " + mine.Rank, Text("RankMine"));
        GameObject first = server._rankList[0];

        Run("tap PopupCloseBtn", "tap OptionBtn", "tap OptionRankBtn", "wait 2");
        Assert.True(Engine.Find("RankPopup").activeSelf);
        // Reopening before the refresh reuses the same row objects. The first row is the very same
        // GameObject as before.
        Assert.Same(first, server._rankList[0]);

        // At its refresh the top comes, then my rank's request fails: the list opens all the same.
        Run("tap PopupCloseBtn", "wait 61", "tap OptionBtn", "tap OptionRankBtn");
        // This polls in 0.03-second steps, at most 90 (2.7 seconds), until the old rows are
        // cleared, which marks the refresh as under way. Only then is the URL broken, so the
        // top-list request succeeds and the later one fails.
        for (int i = 0; i < 90 && server._rankList.Count > 0; i++) Run("wait 0.03");
        server._url = url + "/down";
        Run("wait 1");
        Assert.False(GameData.Instance._loadingDelay.loadingState);
        Assert.True(Engine.Find("RankPopup").activeSelf);
    }

    [Fact]
    public void MailboxRewardsArePaidOnceAndReferralCodesWork()
    {
        StartShop();
        // A fresh id creates a new friend account on each run, so its referral code has never been
        // used. The nickname takes the id's first six characters.
        string uuid = Guid.NewGuid().ToString("N");
        Server("users/add/" + uuid, "nickname=F" + uuid.Substring(0, 6));
        JsonElement friend = Server("device/check/" + uuid);
        string friendNo = friend.GetProperty("userNo").GetString();

        Run("tap MailboxBtn", "wait 1", "tap MailRow(Clone)", "tap NoticeYes", "tap NoticeOk", "wait 0.5");
        // Claiming the first mail row pays 10 diamonds and leaves no reward rows behind.
        Assert.Equal(10, Pd.diamond);
        Assert.Empty(Mn<ServerMN>()._rewardObjList);

        // Entering one's own user number is refused with a notice. Diamonds stay at 10 until the
        // friend's code pays another 10.
        Run("type MailFriendCode " + GameData.Instance._userNum, "tap MailFriendCodeBtn", "wait 0.5");
        Assert.Equal("Enter another player's referral code.", Notice);
        Run("tap NoticeOk", "type MailFriendCode " + friendNo, "tap MailFriendCodeBtn", "wait 0.5");
        Assert.Equal(20, Pd.diamond);

        // The friend then names this player as its presenter. After the 61-second wait a new mail
        // row pays 10 more, and the server's reward list marks the first entry as taken.
        Server("users/presenter/" + friend.GetProperty("index").GetInt32() + "/" + friendNo, "presenter=" + GameData.Instance._userNum);
        Run("tap NoticeOk", "wait 61", "tap MailRow(Clone)", "tap NoticeYes", "tap NoticeOk", "wait 0.5");
        Assert.Equal(30, Pd.diamond);
        JsonElement list = Server("reward/list/" + GameData.Instance._index + "/" + GameData.Instance._userNum);
        Assert.True(list[0].GetProperty("getFlag").GetBoolean());
    }

    [Fact]
    public void TheWelcomeMailStaysClaimedAfterARestart()
    {
        StartShop();
        Run("tap MailboxBtn", "wait 1", "tap MailRow(Clone)", "tap NoticeYes", "tap NoticeOk");
        // The claim made before the restart must be kept, so the relaunched mailbox shows no rows.
        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3", "tap MailboxBtn", "wait 1");
        Assert.Empty(Mn<ServerMN>()._rewardObjList);
    }

    [Fact]
    public void AnOldVersionIsSentToTheStoreAndABlacklistedDeviceIsStopped()
    {
        Run("wait 2.5", "tap IntroAllSkipBtn");
        while (Mn<ServerMN>() == null) Run("wait 0.1");
        // ServerMN must exist before the version can be overridden, and the override must land
        // before the version check runs in the following wait.
        Mn<ServerMN>()._gameVersion_And = "1.0.0";   // an older build than the server's 1.0.1
        Run("wait 6");
        // 990 is the state this test ties to an out-of-date build. Tapping OK must then open the
        // store page, which the log records.
        Assert.Equal(990, GameData.Instance._serverLoadState);
        Run("tap NoticeOk");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details", Log.ToString());

        // This blacklists this device's uuid through the server's form. The next launch must stop
        // at state 999 with the refusal notice and the start button hidden.
        Server("gm/blacklist/add", "inlineRadioOptions=uuid&inputWord=" + Mn<ServerMN>()._uuid);
        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn");
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.Equal(999, GameData.Instance._serverLoadState);
        Assert.Equal("This account cannot play.", Notice);
        Assert.False(Engine.Find("StartBtn").activeSelf);
        Assert.True(Mn<LoadingMN>().enabled);   // StartGame never ran

        // The server goes away once the game values have come: the device check fails.
        Game = Restart();
        Run("wait 2.5", "tap IntroAllSkipBtn");
        // This waits up to 300 steps of 0.03 seconds (9 seconds) for the "andver" value to arrive.
        // Only then is the URL broken, so the device check after it is the request that fails,
        // giving state 99.
        for (int i = 0; i < 300 && !GameData.Instance._serverDataDic.ContainsKey("andver"); i++) Run("wait 0.03");
        Mn<ServerMN>()._url += "/down";
        Run("wait 3");
        Assert.Equal(99, GameData.Instance._serverLoadState);
        Assert.Equal("Could not connect to the server.", Notice);
    }

    [Fact]
    public void AnotherGamesPromotionShowsOnceAtTheThirdLaunch()
    {
        // Over four launches in a row, the promotion must appear only on the third (i == 2).
        for (int i = 0; i < 4; i++)
        {
            if (i > 0) Game = Restart();
            Run("wait 2.5", "tap IntroAllSkipBtn", "wait 3");
            var sdk = Mn<SolvinixSDK>();
            Assert.Equal(i == 2, sdk._adsObj.activeSelf);
            if (i != 2) continue;
            string shown = Assert.Single(sdk.existPackageName);
            // The promoted package must never be this game's own project.
            Assert.NotEqual(sdk._currentProjectName.ToString(), shown);
            Run("tap PromoOpenBtn");
            Assert.Contains("Application.OpenURL: http://promo-server.example/promo/a", Log.ToString());
            Assert.False(sdk._adsObj.activeSelf);
            // Opening the promotion stores 1 in PlayerPrefs under the package name, which keeps it
            // from showing on the fourth launch.
            Assert.Equal(1, PlayerPrefs.GetInt(shown));

            var campaigns = sdk._ssSdkInfo.ToList();   // numbered by the server from 10, in tens
            sdk._ssSdkInfo.Clear();
            // Multiplying every key by ten leaves gaps between the campaign numbers. FirstAdsPopup
            // must still pick the same click link.
            foreach (var c in campaigns) sdk._ssSdkInfo.Add(c.Key * 10, c.Value);
            sdk.imageClickLink = null;
            sdk.FirstAdsPopup();
            Assert.Equal("http://promo-server.example/promo/a", sdk.imageClickLink);

            var projects = sdk._ssSdkIndex.ToList();   // the index numbered from 10 too, then read again
            sdk._ssSdkIndex.Clear();
            foreach (var c in projects) sdk._ssSdkIndex.Add(c.Key * 10, c.Value);
            // The flag is reset to 0 so LoadIndex lists the package again under the rekeyed index.
            // It is set back to 1 afterwards so the fourth launch still hides the promotion.
            PlayerPrefs.SetInt(shown, 0);
            sdk.StartCoroutine(sdk.LoadIndex());
            Run("wait 1");
            Assert.Equal(shown, Assert.Single(sdk.existPackageName));
            PlayerPrefs.SetInt(shown, 1);
        }
    }

    [Fact]
    public void TheAdRateFromTheServerReadsAlikeInACommaDecimalLocale()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German formats decimals with a comma, so the server's rate must be parsed without regard
        // to culture to read 0.3. The finally block restores the culture even if startup throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Run("wait 2.5", "tap IntroAllSkipBtn");
            WaitFor("StartBtn");
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(0.3f, Mn<AdsManager>()._admobRate);
    }
}
