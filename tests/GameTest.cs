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

    // A name of its own for each test: the score service is shared.
    protected static string Name(string name) => name + System.Guid.NewGuid().ToString("N").Substring(0, 8);

    protected static bool Shown(string text) => EngineHost.Drawn.Contains(text);

    protected static void TypeInto(float x, float y, string text) {
        EngineHost.Mouse(x, y, false);
        EngineHost.Type(text);
        EngineHost.Frame();
    }

    // Sends a score service request through HttpServiceAction and waits for the reply it hands on.
    protected static WWW Request(System.Action<GameObject, string> send) {
        Receiver receiver = new GameObject("receiver").AddComponent<Receiver>();
        send(receiver.gameObject, "reply");
        Assert.True(EngineHost.RunUntil(() => receiver.www != null));
        return receiver.www;
    }

    protected static LoginResponse CreateAndLogIn(string user, string pass) {
        Request((o, m) => HttpServiceAction.createUserAction(user, pass, o, m));
        LoginResponse login = new LoginResponse();
        login.Load(Request((o, m) => HttpServiceAction.loginAction(user, pass, o, m)).text);
        return login;
    }

    class Receiver : MonoBehaviour {
        public WWW www;
        void reply(WWW reply) => www = reply;
    }
}
