/*
 * Drives the log-in and create-account screens with simulated typing and clicks. The tests then
 * check the active profile, the saved preferences and the scene changes against the shared score
 * service. OpenLogIn boots the login scene, waits out the licence check and clicks continue, and
 * LogIn then fills the name and password and presses the same button spot. OpenCreateAccount
 * builds the create-account screen by hand from controls, and Create fills its three fields and
 * clicks create. Accounts the log-in tests need are first made on the service through
 * CreateAndLogIn.
 */
using UnityEngine;
using Xunit;

public class AccountTests : GameTest {
    static void OpenLogIn() {
        FirstScene.Register(FirstScene.GameManagerPrefab(), Key);
        Application.LoadLevel("login");
        // The licence check only offers continue after six seconds, so this waits just past that
        // before clicking where continue sits.
        EngineHost.RunSeconds(6.1f);
        EngineHost.Click(420, 410);
        // BootTests likewise waits two frames after continue before the log-in is drawn.
        EngineHost.Frame(2);
    }

    static void LogIn(string user, string pass) {
        // The name and password fields sit at y 260 and 310, and the log-in button takes the spot
        // continue had.
        TypeInto(420, 260, user);
        TypeInto(420, 310, pass);
        EngineHost.Click(420, 410);
        EngineHost.Frame();
    }

    readonly string ace = Name("Ace"), taken = Name("Taken");

    [Fact]
    public void TheRightPasswordMakesTheOnlineProfileActiveAndLoadsMain() {
        LoginResponse account = CreateAndLogIn(ace, "secret");
        OpenLogIn();
        LogIn(ace, "secret");
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "main"));

        Profile profile = ProfileManager.ActiveProfile;
        Assert.False(profile.LocalProfile);
        // The name is typed with a capital but is kept lowercased in the profile.
        Assert.Equal(ace.ToLower(), profile.name);
        Assert.Equal(account.UserId, profile.userid);
        Assert.Equal(32, profile.session.Length);
        // The 32-character session is also written into the PlayerPrefs JSON file, so it survives
        // on disk.
        Assert.Contains(profile.session, System.IO.File.ReadAllText(Application.persistentDataPath + "/PlayerPrefs.json"));
    }

    [Fact]
    public void AWrongPasswordShowsTheServiceMessageAndResetsAfterTwoSeconds() {
        CreateAndLogIn(ace, "secret");
        OpenLogIn();
        LogIn(ace, "wrong");
        // While the service message shows, the log-in label is gone, and both swap back after
        // about two seconds without a scene change.
        Assert.True(EngineHost.RunUntil(() => Shown("wrong password")));
        Assert.False(Shown("login"));
        EngineHost.RunSeconds(2.1f);
        Assert.False(Shown("wrong password"));
        Assert.True(Shown("login"));
        Assert.Equal("login", Application.loadedLevelName);
    }

    [Fact]
    public void RememberMeKeepsTheNameOrClearsIt() {
        CreateAndLogIn(ace, "secret");
        OpenLogIn();
        LogIn(ace, "secret");
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "main"));
        OpenLogIn();
        // Remember-me is on unless cleared, so reopening the log-in prefills the last name.
        Assert.Equal(ace, ((LoginMenuHandler)Object.FindObjectOfType(typeof(LoginMenuHandler))).user.text);

        // The click at y 360, between the password field and the button, turns remember-me off,
        // and the next log-in clears the saved name and flag.
        EngineHost.Click(420, 360);
        EngineHost.Frame();
        LogIn(ace, "secret");
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "main"));
        // The defaults "?" and 1 differ from the expected values, so the asserts prove the keys
        // were written empty and zero, not left unset.
        Assert.Equal("", PlayerPrefs.GetString("login_username", "?"));
        Assert.Equal(0, PlayerPrefs.GetInt("remember_login", 1));
    }

    static CreateAccountMenuHandler OpenCreateAccount() {
        GameObject screen = new GameObject("CreateAccount");
        CreateAccountMenuHandler handler = screen.AddComponent<CreateAccountMenuHandler>();
        // Controls are placed at 412 across and on steps of 50 down, and TypeInto and Create aim
        // about 8 to 10 pixels inside each one.
        handler.user = FirstScene.Control<GUITextField>(screen, "user", 412, 250);
        handler.pass = FirstScene.Control<GUITextField>(screen, "pass", 412, 300);
        handler.passConfirm = FirstScene.Control<GUITextField>(screen, "confirm", 412, 350);
        handler.createButton = FirstScene.Control<GUIButton>(screen, "create", 412, 400, "create").gameObject;
        handler.animation = FirstScene.Control<GUILoopingImage>(screen, "busy", 0, 0);
        handler.failedLabel = FirstScene.Control<GUILabel>(screen, "failed", 412, 450);
        // The failure label starts disabled, so none of its text is drawn until the handler shows
        // a message.
        handler.failedLabel.enabled = false;
        return handler;
    }

    static void Create(string user, string pass, string confirm) {
        TypeInto(420, 260, user);
        TypeInto(420, 310, pass);
        TypeInto(420, 360, confirm);
        EngineHost.Click(420, 410);
        EngineHost.Frame();
    }

    [Fact]
    public void ANewNameIsCreatedRememberedAndLeadsToTheLogIn() {
        OpenCreateAccount();
        Create("Rookie", "pw", "pw");
        Assert.True(EngineHost.RunUntil(() => Shown("account created")));
        Assert.Equal("Rookie", PlayerPrefs.GetString("login_username", ""));
        Assert.Equal(1, PlayerPrefs.GetInt("remember_login", 0));
        // The screen was built without loading a scene, so the level name stays empty until the
        // handler loads login about five seconds after success.
        EngineHost.RunSeconds(4.9f);
        Assert.Equal("", Application.loadedLevelName);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("login", Application.loadedLevelName);
    }

    [Fact]
    public void PasswordsThatDifferOrAreEmptyAndTakenNamesAreRefused() {
        OpenCreateAccount();
        // A mismatch and two empty passwords give the same message, and the 2.1-second waits let
        // it clear before the next try.
        Create("Rookie", "pw", "other");
        Assert.True(Shown("passwords dont match!"));
        EngineHost.RunSeconds(2.1f);
        Create("Rookie", "", "");
        Assert.True(Shown("passwords dont match!"));
        EngineHost.RunSeconds(2.1f);

        CreateAndLogIn(taken, "pw");
        // The uppercased name is still refused, so the taken check ignores case, as the lowercased
        // profile name suggests.
        Create(taken.ToUpper(), "pw", "pw");
        Assert.True(EngineHost.RunUntil(() => Shown("username already taken")));
        // Unlike a success, a taken name loads no scene even after five seconds.
        EngineHost.RunSeconds(5.1f);
        Assert.Equal("", Application.loadedLevelName);
    }
}
