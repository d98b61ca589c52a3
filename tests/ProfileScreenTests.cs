/*
 * Tests the main menu and profile screens, each built in code with GUI controls at fixed positions
 * and driven by clicks through the engine host. OnlineProfile creates and logs in an account on
 * the service and makes it the active profile; the tests that skip it run with a local profile.
 * The online cases first seed the service with a picture, or with campaign and difficulty, and
 * then use RunUntil to wait for the screen to fetch them. The local case seeds PlayerPrefs
 * instead.
 */
using UnityEngine;
using Xunit;

public class ProfileScreenTests : GameTest {
    /// <summary>
    /// Handler methods in menu order; MainMenu puts button i at 300, 50 * i and names it after its
    /// method, so a click at 310, 50 * i + 10 hits it.
    /// </summary>
    static readonly string[] buttons = { "onCampaignClicked", "onOptionsClicked", "onLeaderboardClicked", "onCreditsClicked", "onProfileClicked", "onLogoutClicked", "onQuitClicked" };

    static MainMenuHandler MainMenu() {
        GameObject screen = new GameObject("MainMenu");
        screen.active = false;
        MainMenuHandler handler = screen.AddComponent<MainMenuHandler>();
        handler.profilePicture = FirstScene.Control<GUIButton>(screen, "picture", 0, 0);
        handler.loginButton = FirstScene.Control<GUIButton>(screen, "login", 0, 50, "onLogoutClicked");
        handler.logoutButton = FirstScene.Control<GUIButton>(screen, "logout", 0, 100, "onLogoutClicked");
        for (int i = 0; i < buttons.Length; i++) FirstScene.Control<GUIButton>(screen, buttons[i], 300, 50 * i, buttons[i]);
        screen.active = true;
        return handler;
    }

    static Profile OnlineProfile() {
        LoginResponse login = CreateAndLogIn(Name("Ace"), "pw");
        Profile profile = new Profile("ace", false) { session = login.Session, userid = login.UserId };
        ProfileManager.ActiveProfile = profile;
        return profile;
    }

    [Fact]
    public void LoggedInTheMainMenuFetchesTheProfilePictureAndLogsOut() {
        Profile profile = OnlineProfile();
        Request((o, m) => HttpServiceAction.uploadProfilePicture(profile.session, ServiceTests.Png(48, 24), o, m));
        MainMenuHandler handler = MainMenu();
        // The picture arrives asynchronously, so frames run until its width matches the uploaded
        // 48.
        Assert.True(EngineHost.RunUntil(() => profile.profileImage.width == 48));
        Assert.Equal(24, profile.profileImage.height);
        Assert.Same(profile.profileImage, handler.profilePicture.icon);
        Assert.True(handler.logoutButton.enabled);
        Assert.False(handler.loginButton.enabled);

        // This click lands on the logout button at 0, 100; logging out is expected to set the user
        // id to -1 and load login.
        EngineHost.Click(10, 110);
        EngineHost.Frame();
        Assert.Equal("login", Application.loadedLevelName);
        Assert.Equal(-1, ProfileManager.ActiveProfile.userid);
    }

    [Fact]
    public void LoggedOutOnlyLogInIsEnabledAndEachButtonLoadsItsScene() {
        // These are the scenes for the first six buttons in order; the seventh, quit, is checked
        // after the loop.
        string[] scenes = { "weapon_select", "options", "leaderboard", "credits", "profile", "login" };
        EngineHost.RegisterScene("main", () => MainMenu());
        for (int i = 0; i < scenes.Length; i++) {
            // Every click leaves main, so each pass reloads it and finds the handler again.
            Application.LoadLevel("main");
            EngineHost.Frame();
            MainMenuHandler handler = (MainMenuHandler)Object.FindObjectOfType(typeof(MainMenuHandler));
            Assert.True(handler.loginButton.enabled);
            Assert.False(handler.logoutButton.enabled);
            EngineHost.Click(310, 50 * i + 10);
            EngineHost.Frame();
            Assert.Equal(scenes[i], Application.loadedLevelName);
        }
        Application.LoadLevel("main");
        ProfileManager.ActiveProfile.UpdateCampaignLevel(0, 0);
        // Quit is the seventh button, at 300, 300.
        EngineHost.Click(310, 310);
        EngineHost.Frame();
        Assert.Contains("Application.Quit", EngineHost.Log);
        // The test expects campaign_level to read 1 after the host is reset with the persistent
        // data path.
        EngineHost.Reset(Application.persistentDataPath);
        Assert.Equal(1, PlayerPrefs.GetInt("campaign_level", 0));
    }

    static ProfileMenuHandler ProfileScreen() {
        GameObject screen = new GameObject("Profile");
        screen.active = false;
        ProfileMenuHandler handler = screen.AddComponent<ProfileMenuHandler>();
        handler.username = FirstScene.Control<GUILabel>(screen, "name", 0, 0);
        handler.difficulty = FirstScene.Control<GUILabel>(screen, "difficulty", 0, 50);
        handler.campaign = FirstScene.Control<GUIProgressBar>(screen, "campaign", 0, 100);
        handler.loading = FirstScene.Control<GUILoopingImage>(screen, "busy", 0, 0);
        handler.profilePicture = FirstScene.Control<GUIButton>(screen, "picture", 0, 150);
        screen.active = true;
        return handler;
    }

    [Fact]
    public void AnOnlineProfileIsShownFromTheService() {
        Profile profile = OnlineProfile();
        Request((o, m) => HttpServiceAction.updateProfileAction(profile.session, 4, 1, o, m));
        ProfileMenuHandler handler = ProfileScreen();
        Assert.True(EngineHost.RunUntil(() => Shown("HIGHEST DIFFICULTY: HARD")));
        Assert.True(Shown("ace"));
        // Campaign 4 sent to the service is expected to show as progress 0.4, and difficulty 1 as
        // HARD.
        Assert.Equal(0.4f, handler.campaign.progressValue);
        Assert.False(handler.loading.enabled);
    }

    [Fact]
    public void ALocalProfileIsShownFromThePlayerPreferences() {
        PlayerPrefs.SetInt("campaign_level", 7);
        PlayerPrefs.SetInt("difficulty", 2);
        ProfileMenuHandler handler = ProfileScreen();
        EngineHost.Frame(2);
        Assert.True(Shown("HIGHEST DIFFICULTY: EXPERT"));
        Assert.True(Shown("local profile"));
        // Campaign level 7 is expected to show as 0.7, compared to five decimal places, and
        // difficulty 2 as EXPERT.
        Assert.Equal(0.7f, handler.campaign.progressValue, 5);
    }
}
