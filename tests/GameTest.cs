using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, a fresh preferences folder and no active profile. The
// score service stand-in runs once for all the tests, on a free loopback port that the game's HTTP
// reaches through http_proxy, as on a player's machine.
public abstract class GameTest {
    public const string Key = "test-key";
    static readonly bool serviceStarted = StartService();

    static bool StartService() {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        ScoreService.Start(url, Key);
        System.Environment.SetEnvironmentVariable("http_proxy", url);
        return true;
    }

    protected GameTest() {
        Assert.True(serviceStarted);
        EngineHost.Echo = false;
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N")));
        ProfileManager.ActiveProfile = null;
        HttpServiceManager.Instance.PrivateKey = Key;
    }

    protected static bool Shown(string text) => EngineHost.Drawn.Contains(text);
}
