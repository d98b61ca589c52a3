/*
 * Checks start-up. A scene boot keeps one game manager across scene loads and passes its key to
 * the HTTP service. The login scene's licence check fails at six seconds, and its continue button
 * then opens the log-in.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest {
    [Fact]
    public void SceneManagerSpawnsOneGameManagerKeptAcrossScenesAndHandsOnItsKey() {
        GameObject prefab = FirstScene.GameManagerPrefab();
        EngineHost.RegisterScene("main", () => FirstScene.Boot(prefab, "key-1"));
        EngineHost.RegisterScene("options", () => FirstScene.Boot(prefab, "key-1"));
        Application.LoadLevel("main");
        GameManager first = GameManager.Instance;
        Application.LoadLevel("options");
        EngineHost.Frame();

        Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));
        Assert.Same(first, GameManager.Instance);
        Assert.Equal("key-1", HttpServiceManager.Instance.PrivateKey);
    }

    [Fact]
    public void LicenceCheckFailsAfterSixSecondsAndContinueShowsTheLogIn() {
        FirstScene.Register(FirstScene.GameManagerPrefab(), Key);
        Application.LoadLevel("login");
        EngineHost.Frame();
        Assert.True(Shown("checking license"));

        // The waits of 5.9 and then 0.2 seconds bracket the six-second timeout: no continue before
        // it, and the failure text after it.
        EngineHost.RunSeconds(5.9f);
        Assert.False(Shown("continue"));
        EngineHost.RunSeconds(0.2f);
        Assert.True(Shown("failed to vaildate license from google play."));
        // A failed check leaves the licence flag at 0 in the preferences.
        Assert.Equal(0, PlayerPrefs.GetInt("ge_valid_license", 0));

        EngineHost.Click(420, 410);
        EngineHost.Frame(2);
        Assert.True(Shown("login"));
        Assert.False(Shown("continue"));
    }
}
