// The tests' harness: each test gets a fresh data folder, a fresh GameData and engine, and plays
// through the player's own Session, with the game server stand-in answering through http_proxy.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public sealed class ServerFixture : IDisposable
{
    readonly int _port;
    Process _server;

    public ServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + _port);
        Environment.SetEnvironmentVariable("no_proxy", "");
        Environment.SetEnvironmentVariable("GAME_SEED", "7");
    }

    /// <summary>Starts the server stand-in on the fixture's port (again after Stop, with no players).</summary>
    public void Start()
    {
        string dll = Path.Combine(Engine.RootDir, "stubs", "GameServer", "bin", "Debug", "net10.0", "GameServer.dll");
        var start = new ProcessStartInfo("dotnet", "\"" + dll + "\"") { RedirectStandardOutput = true, UseShellExecute = false };
        start.Environment["GAME_SERVER_PORT"] = _port.ToString();
        // The promoted projects: the game's enum members after its own (the first), as play.sh reads them.
        start.Environment["GAME_PROMO_PROJECTS"] = string.Join(",", Enum.GetNames(typeof(SolvinixSDK.CurrentProjectName)).Skip(1));
        _server = Process.Start(start);
        string line;
        while ((line = _server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
    }

    /// <summary>Stops the server stand-in: every request fails, as on a device offline.</summary>
    public void Stop()
    {
        _server.Kill();
        _server.WaitForExit();
    }

    public void Dispose()
    {
        Stop();
    }
}

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection : ICollectionFixture<ServerFixture> { }

[Collection("game")]
public abstract class GameTest : IDisposable
{
    protected Session Game;
    protected readonly StringBuilder Log = new StringBuilder();
    protected readonly string DataDir;

    protected GameTest(ServerFixture server)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Engine.Output = s => Log.AppendLine(s);
        Game = Restart();
    }

    /// <summary>Starts the game again from its intro, as a new launch, keeping the data folder.</summary>
    protected Session Restart()
    {
        typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        GooglePlayGames.PlayGamesPlatform.Reset();
        Facebook.Unity.FB.Reset();
        UnityEngine.Purchasing.StandInBilling.PayForTests = false;
        return new Session();
    }

    /// <summary>Runs the player's commands; returns what the last one showed.</summary>
    protected string Run(params string[] commands)
    {
        string shown = "";
        foreach (string c in commands) shown = Game.Run(c);
        return shown;
    }

    /// <summary>
    /// From a first launch to a normal running shop, as README's opening does it: skip the intro,
    /// start, name the shop, skip the tutorial, end it (the shop reloads), close the notices.
    /// </summary>
    protected void StartShop(string shopName = null)
    {
        Run("wait 2.5", "tap IntroAllSkipBtn");
        WaitFor("StartBtn");
        Run("tap StartBtn", "wait 3", "type NameInput " + (shopName ?? ("S" + Guid.NewGuid().ToString("N").Substring(0, 6))), "tap NameOkBtn", "wait 2");
        Run("tap TutorialSkipBtn", "tap TutorialEndBtn", "tap NoticeYes", "wait 5");
        while (GameData.Instance._noticeIndex.Count > 0) Run("tap NoticeMN ReadChk");
        Run("tap NoticeOk", "wait 1");
        Assert.Equal(4, GameData.Instance._gameLoadingState);
        Assert.False(GameData.Instance._isNowTutorial);
    }

    /// <summary>Runs frames until the named object shows (20 s at most), as a player waits for it.</summary>
    protected void WaitFor(string name)
    {
        for (int i = 0; i < 200 && !(Session.Find(name) != null && Session.Find(name).activeInHierarchy); i++) Game.Wait(0.1f);
    }

    protected static T Mn<T>() where T : Component { return (T)Engine.FindComponent(typeof(T)); }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
