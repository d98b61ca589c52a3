/*
 * Drives the main menu through its states with clicks. It covers creating a pilot, picking and
 * deleting profiles, the scene buttons, the Game Center button, the service leaderboard, the
 * options widget and widget scaling. Scenes.MainMenu opens the menu in a given MainMenuState, and
 * each test follows the state or loaded scene after its clicks.
 */
using UnityEngine;
using Xunit;
using State = MainMenuGUI.MainMenuState;

public class MenuTests : GameTest {
    [Fact]
    public void ANewPilotOfTheChosenGenderAndNameBecomesTheActiveProfile() {
        MainMenuGUI menu = Scenes.MainMenu(State.CHOOSE_GENDER);
        EngineHost.Frame();
        // The right-hand choice at 600, 380 picks female and leads to name entry.
        EngineHost.Click(600, 380);
        EngineHost.Frame();
        Assert.Equal(State.ENTER_NAME, menu.state);

        TypeInto(400, 350, "Nova");
        // Confirming the name makes a new local profile active and returns to the main menu, which
        // then draws the name.
        EngineHost.Click(480, 410);
        EngineHost.Frame();
        Assert.Equal(State.MAIN_MENU, menu.state);
        Profile profile = ProfileManager.ActiveProfile;
        Assert.Equal("Nova", profile.name);
        Assert.Equal(ProfileGender.FEMALE, profile.gender);
        Assert.True(profile.LocalProfile);
        EngineHost.Frame();
        Assert.True(Shown("Nova"));
    }

    [Fact]
    public void TheProfileListPicksAProfileAndItsDeleteWindowCancelsOrDeletes() {
        ProfileManager.ActiveProfile = new Profile("Ace", true);
        Scenes.MainMenu(State.SELECT_PROFILE);
        EngineHost.Frame();
        Assert.True(Shown("Ace"));

        // The row's delete button at x 600 opens a confirm window; 450, 420 cancels it and 400,
        // 420 deletes the profile.
        EngineHost.Click(600, 130);
        EngineHost.Frame(2);
        Assert.True(Shown("Delete Ace ?"));
        EngineHost.Click(450, 420);
        EngineHost.Frame(2);
        Assert.False(Shown("Delete Ace ?"));
        Assert.True(Shown("Ace"));
        EngineHost.Click(600, 130);
        EngineHost.Frame(2);
        EngineHost.Click(400, 420);
        EngineHost.Frame(2);
        Assert.False(Shown("Delete Ace ?") || Shown("Ace"));

        // The click at 300 on that row loads the main scene.
        EngineHost.Click(300, 130);
        EngineHost.Frame();
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(280, "store")]
    [InlineData(350, "options")]
    [InlineData(420, "leaderboard")]
    [InlineData(490, "credits")]
    [InlineData(710, "login")]
    public void TheMainMenuButtonsLoadTheirScenes(float y, string scene) {
        Scenes.MainMenu(State.MAIN_MENU);
        EngineHost.Frame();
        // The login button sits at the bottom left, so only y 710 is clicked at x 10.
        EngineHost.Click(y == 710 ? 10 : 400, y);
        EngineHost.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void GameCenterSignsInThenReportsTheScoreAndShowsTheLeaderboard() {
        Scenes.MainMenu(State.MAIN_MENU);
        // The first press only signs in; the second reports 1000 to the campaign board and shows
        // it.
        EngineHost.Click(910, 710);
        EngineHost.Frame();
        Assert.Contains("Social: signed in", EngineHost.Log);
        Assert.DoesNotContain("Social: show leaderboard", EngineHost.Log);
        EngineHost.Click(910, 710);
        EngineHost.Frame();
        Assert.Contains("Social: report score 1000 to campaign", EngineHost.Log);
        Assert.Contains("Social: show leaderboard", EngineHost.Log);
    }

    [Fact]
    public void TheLeaderboardPagesTheServiceScoresAndClosingGoesBackToTheMainMenu() {
        // Twelve scores from 9900000 to 9900011 put these pilots at the top of the shared board,
        // and with ten to a page the 11th lands on page two.
        for (int i = 0; i < 12; i++) {
            string session = CreateAndLogIn(Name("Pilot"), "pw").Session;
            Request((o, m) => HttpServiceAction.addScoreAction(session, 9900000 + i, 0, 1, 60, o, m));
        }
        MainMenuGUI menu = Scenes.MainMenu(State.LEADERBOARD);
        Assert.True(EngineHost.RunUntil(() => Shown("Next")));
        Assert.Contains(EngineHost.Drawn, s => s.StartsWith("1. Pilot") && s.EndsWith(" 9900011"));
        Assert.False(Shown("Previous"));

        // Next is at x 530, Previous at 390 and close at 670, all at y 440.
        EngineHost.Click(530, 440);
        Assert.True(EngineHost.RunUntil(() => EngineHost.Drawn.Exists(s => s.StartsWith("11. Pilot"))));
        EngineHost.Click(390, 440);
        Assert.True(EngineHost.RunUntil(() => EngineHost.Drawn.Exists(s => s.StartsWith("1. Pilot"))));

        EngineHost.Click(670, 440);
        EngineHost.Frame(2);
        Assert.Equal(State.MAIN_MENU, menu.state);
    }

    [Fact]
    public void TheOptionsStateGoesBackOnceItsWidgetTurnsOff() {
        MainMenuGUI menu = Scenes.MainMenu(State.OPTIONS_MENU);
        EngineHost.Frame(2);
        Assert.Equal(State.OPTIONS_MENU, menu.state);
        // Turning the options widget off returns the menu to the main state on the next frame.
        menu.optionsMenu.widgetEnabled = false;
        EngineHost.Frame();
        Assert.Equal(State.MAIN_MENU, menu.state);
    }

    [Fact]
    public void WidgetsScaleToTheExpectedScreenAndAlignTheirTexture() {
        // The 2048 by 1536 screen is twice 1024 by 768, so sizes double to 200 by 100. The
        // corner's 1868 is the right edge of 2048, less 200, plus 20; its bottom is 1536 less 100.
        // The centred widget lands at 924 and 718. Bounds keep the values from that frame after
        // the screen is set back.
        Screen.width = 2048;
        Screen.height = 1536;
        new GameObject("WidgetManager").AddComponent<WidgetManager>();
        Widget corner = Scenes.Widget<Widget>("corner", 100, 50, 10, 0);
        corner.horizontalAlignment = WidgetHorizontalAlignment.RIGHT;
        corner.verticalAlignment = WidgetVerticalAlignment.BOTTOM;
        Widget middle = Scenes.Widget<Widget>("middle", 100, 50);
        middle.horizontalAlignment = WidgetHorizontalAlignment.CENTER;
        middle.verticalAlignment = WidgetVerticalAlignment.CENTER;
        EngineHost.Frame();
        Screen.width = 1024;
        Screen.height = 768;

        Assert.Equal(2, corner.KeepAspectScaleFactor);
        Assert.Equal(new Rect(1868, 1436, 200, 100), corner.bounds);
        Assert.Equal(new Rect(924, 718, 200, 100), middle.bounds);
    }
}
