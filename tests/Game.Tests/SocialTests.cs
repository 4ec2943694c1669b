/*
 * Checks the social features against the platform plugins. For Google Play Games it covers
 * sign-in, achievements, leaderboard scores and cloud saves. For Facebook it covers login, photo
 * sharing, invites, likes, token refresh and a session that outlasts an offline relaunch. Plugin
 * calls are observed through the log and through state the plugin classes expose, such as
 * PlayGamesPlatform.ReportedScores and Achievements. _server is kept so a test can stop the test
 * server, and it must be started again in a finally block.
 */
using System.IO;
using Facebook.Unity;
using Facebook.Unity.Example;
using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
    readonly ServerFixture _server;

    public SocialTests(ServerFixture server) : base(server) { _server = server; }

    static GameData.PlayerData Pd { get { return GameData.Instance._playerData; } }

    static string Text(string name) { return Engine.Find(name).GetComponent<UILabel>().text; }

    /// <summary>Signs in to Google Play Games from the leaderboard button, as a player does.</summary>
    void SignIn()
    {
        // Sign-in is reached by asking for the leaderboard, so it also opens the leaderboard
        // screen that the first test finds in the log.
        Run("tap OptionBtn", "tap OptionLeaderboardBtn", "tap NoticeYes", "tap NoticeOk", "tap PopupCloseBtn");
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void AReachedAchievementIsToastedPaidOnceAndReported()
    {
        StartShop();
        SignIn();
        Assert.Contains("PlayGamesPlatform: leaderboard screen shown", Log.ToString());
        Run("tap GM CheatGold", "tap GM CheatGold", "tap GM CheatGold");
        // After the three cheat taps, the newest reported score must equal the player's maximum
        // gold.
        Assert.Equal(Pd.maxGold, PlayGamesPlatform.ReportedScores[PlayGamesPlatform.ReportedScores.Count - 1].Value);
        // a save from a version whose achievement file had one more entry
        Pd._achievementSaveData.Add("retired", new GameData.AchievementSaveData { index = "retired" });
        // The 11-second wait lets the achievement check run with the extra save entry present. It
        // must still toast the reached achievement and mark it new.
        Run("wait 11");
        Assert.Contains("Toast: Rich Owner 1 achieved!", Log.ToString());
        Assert.True(Engine.Find("AchievementNew").activeSelf);

        Run("tap AchievementBtn", "tap Achieve4.Claim", "tap NoticeOk");
        // Claiming pays one diamond and reports the matching achievement at 100, and the card
        // moves on to its next tier. The reward tap after that pays nothing, so diamonds stay at
        // 1.
        Assert.Equal(1, Pd.diamond);
        Assert.Equal(100.0, PlayGamesPlatform.Achievements["YOUR_ACHIEVEMENT_ID__5"]);
        Assert.Equal("Rich Owner 2", Text("Achieve4.Title"));
        Run("tap Achieve4 GetReward", "tap NoticeOk");
        Assert.Equal(1, Pd.diamond);
    }

    [Fact]
    public void ACloudSaveIsWrittenAndLoadedOnAnotherDevice()
    {
        StartShop();
        Run("tap OptionBtn", "tap OptionCloudSaveBtn", "tap NoticeYes", "tap NoticeOk", "tap NoticeYes");
        // Cloud saving is enabled through the chain of option dialogs before the conflict below is
        // set up.
        Assert.True(Pd._cloudSaveUse);
        // Another device opens the cloud save before this one writes it and commits after: a conflict.
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        ISavedGameMetadata opened = null;
        client.OpenWithAutomaticConflictResolution("GoFishSave", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseUnmerged, (s, m) => opened = m);
        Run("wait 0.1");
        // Gold is raised by 777 before saving so the value loaded on the other device can be
        // recognised. The play time is set for the same reason.
        long gold = Pd.gold + 777;
        Pd.gold = gold;
        Pd._totalPlayTime = 99;
        GameData.Instance.SaveData();
        Run("wait 0.2");
        string cloud = Path.Combine(DataDir, "SavedGames");
        Assert.Contains("PlayGamesPlatform: saved game", Log.ToString());
        // This commits the earlier-opened metadata with the bytes this device just wrote, read
        // from the plugin's files under DataDir.
        client.CommitUpdate(opened, new SavedGameMetadataUpdate.Builder().Build(), File.ReadAllBytes(Path.Combine(cloud, "GoFishSave", "data")), (s, m) => { });

        string other = DataDir + "-other";
        // These steps set the cloud folder aside, wipe the local data and put the cloud folder
        // back. The relaunch then has no local save but the same cloud save.
        Directory.Move(cloud, other);
        Directory.Delete(DataDir, true);
        Directory.CreateDirectory(DataDir);
        Directory.Move(other, cloud);
        Game = Restart();
        StartShop();
        Run("tap OptionBtn", "tap OptionCloudLoadBtn", "tap NoticeYes", "tap NoticeYes", "tap NoticeOk", "wait 0.2");
        // The load shows the cloud save's gold before asking to apply it. Applying quits the game,
        // and the next launch must start with that gold.
        Assert.Contains("Gold: " + gold, Mn<UIMN>()._noticeText.text);
        Assert.False(Directory.Exists(Path.Combine(cloud, "GoFishSave", "unmerged")));   // the load settled the conflict
        Run("tap NoticeYes", "wait 1.5", "tap NoticeOk");
        Assert.True(Engine.QuitRequested);

        Game = Restart();
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3");
        Assert.Equal(gold, Pd.gold);
    }

    [Fact]
    public void FacebookActionsAskedBeforeLoginRunAfterItAndALikePaysOnce()
    {
        StartShop();
        Assert.NotEmpty(Mn<FaceBookMN>()._byteTemp);
        // Tapping the shot button while logged out logs in first and then takes the shot. The shot
        // is written as ScreenShot.png in DataDir.
        Run("tap MailboxBtn", "tap FacebookShotBtn", "wait 1.5");
        Assert.True(FB.IsLoggedIn);
        Assert.Equal("Logged in", Text("FacebookState"));
        Assert.True(Engine.Find("FacebookShotResult").activeSelf);
        Assert.True(File.Exists(Path.Combine(DataDir, "ScreenShot.png")));
        Run("type FacebookInput My shop", "tap FacebookUploadBtn", "wait 0.2");
        Assert.Contains("FB.API POST me/photos", Log.ToString());
        Assert.Contains("Toast: " + Localization.Get("FACEBOOK_PIC_SHARE_END"), Log.ToString());
        Assert.False(Engine.Find("FacebookShotResult").activeSelf);

        // Sharing sets the shared-link flag, and the invite reports two invited friends.
        Run("tap FacebookShareBtn", "tap FacebookInviteBtn", "tap NoticeOk");
        Assert.True(Pd.shareFacebookLink);
        Assert.Equal("Invited friends: 2", Text("FacebookFriends"));
        // The like pays 10 diamonds. The second tap after the notices pays nothing more.
        Run("tap FacebookLikeBtn", "tap NoticeOk", "tap NoticeOk", "tap FacebookLikeBtn");
        Assert.Equal(10, Pd.diamond);

        string token = AccessToken.CurrentAccessToken.TokenString;
        // Refreshing through the example token menu must give a new token string and a success
        // response. The login button then logs out and resets its label.
        Run("tap FacebookTokenMenu Click Refresh Access Token");
        Assert.NotEqual(token, AccessToken.CurrentAccessToken.TokenString);
        Assert.StartsWith("Success Response", Engine.Find("FacebookTokenMenu").GetComponent<MenuBase>().LastResponse);
        Run("tap FacebookLoginBtn");
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("Log in", Text("FacebookLoginState"));
    }

    [Fact]
    public void AFacebookSessionOutlastsARelaunchEvenOffline()
    {
        StartShop();
        Run("tap MailboxBtn", "tap FacebookLoginBtn", "wait 0.2");
        // Stopping the server makes the relaunch offline. The finally block restarts it so later
        // tests find it running.
        _server.Stop();
        try
        {
            Game = Restart();
            Run("wait 2.5", "tap IntroAllSkipBtn", "wait 5");
            // The session is restored without that entry appearing in the log, and both labels
            // still show a logged-in player.
            Assert.DoesNotContain("FaceBookMN.Start", Log.ToString());
            Assert.Equal("Logged in", Text("FacebookState"));
            Assert.Equal("Log out", Text("FacebookLoginState"));
        }
        finally
        {
            _server.Start();
        }
    }
}
