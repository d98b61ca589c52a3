/*
 * Runs the main menu as a state machine: OnGUI switches on state and either draws the matching
 * widget or, for the options and leaderboard states, returns to MAIN_MENU once that widget is
 * disabled. The main menu view draws a logo, a centred window of four image buttons that each load
 * a scene, close-profile widgets, a Game Center widget and the active profile's name. Button
 * styles are fetched by name from the skin in Start, before OnGUI uses them. profileWndFunc lists
 * stored profiles in a scroll view and can create a new one.
 */
using UnityEngine;
using RG.CGUI;

[ExecuteInEditMode]
public class MainMenuGUI : MonoBehaviour
{
    public enum MainMenuState
    {
        SELECT_PROFILE,
        CHOOSE_GENDER,
        ENTER_NAME,
        MAIN_MENU,
        OPTIONS_MENU,
        WEAPON_SELECT,
        LEVEL_SELECT,
        LEADERBOARD
    };

    public GUISkin skin;

    public GUITexture background;

    public Texture2D logo;
    public Texture2D bottom;


    public ProfilesMenu profilesMenu;
    public ChoosePilotMenu choosePilotMenu;
    public EnterNameMenu enterNameMenu;
    public LevelSelect levelSelect;
    public OptionsMenu optionsMenu;
    public Leaderboard leaderboard;

    public BaseWidget gameCenter;

    private bool profileWndOpen = false;
    private bool newProfileWndOpen = false;

    private int profileWndWidth = 400;
    private int profileWndHeight = 500;

    private Vector2 profileWndScroll = new Vector2(0, 0);

    private int newProfileWndWidth = 250;
    private int newProfileWndHeight = 150;

    private string newProfileName = string.Empty;

    public MainMenuState state;

    public void setMenuState(MainMenuState state)
    {
        // Only sets the field; the next OnGUI pass draws the new state.
        this.state = state;
    }

    private GUIStyle campaignButton, optionsButton, leaderboardButton, creditsButton;

    public void Start()
    {
        campaignButton = skin.GetStyle("campaign button");
        optionsButton = skin.GetStyle("options button");
        leaderboardButton = skin.GetStyle("leaderboard button");
        creditsButton = skin.GetStyle("credits button");

        background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
    }

    public void closeProfile()
    {
        Application.LoadLevel("login");
    }

    public Widget closeProfileBackground;
    public ButtonWidget closeProfileButton;

    private void profileWndFunc(int id)
    {

        GUI.FocusWindow(id);

        // Content spans y 50 to 650 while buttons start at y 100 and step 45, so the first twelve
        // (the last ending at y 640) lie inside the scrollable area.
        profileWndScroll = GUI.BeginScrollView(new Rect(50, 75,300, 300), profileWndScroll, new Rect(50, 50, 300, 600));

        ProfileManager profileManager = ProfileManager.Instance;

        if(profileManager == null) {
            Debug.LogError("Error profile manager");
        }

        int offSetY = 0;

        foreach (Profile profile in profileManager.Profiles)
        {
            if (GUI.Button(new Rect(100, 100 + offSetY,200,45), profile.name))
            {
                // Picking a profile makes it active and switches straight to the main menu.
                ProfileManager.ActiveProfile = profile;
                state = MainMenuState.MAIN_MENU;
            }

            offSetY += 45;
        }
            
        GUI.EndScrollView();

        if (newProfileWndOpen)
        {
            newProfileName = GUI.TextField(new Rect(50, profileWndHeight - 100, 100, 75), newProfileName);

            if (GUI.Button(new Rect(175, profileWndHeight - 100, 75, 35), "Ok"))
            {
                // Ok builds a Profile from the typed name, makes it active and saves, then closes
                // the sub-form; the menu state is left unchanged.
                newProfileWndOpen = !newProfileWndOpen;
                ProfileManager.ActiveProfile = new Profile(newProfileName, true);
                ProfileManager.SaveProfiles();

            }

            if (GUI.Button(new Rect(250, profileWndHeight - 100, 100, 35), "Cancel"))
            {
                newProfileWndOpen = !newProfileWndOpen;
            }
        }
        else
        {

            if (GUI.Button(new Rect(50, profileWndHeight - 100, 200, 35), "New Profile"))
            {
                newProfileWndOpen = !newProfileWndOpen;
                // The name box is cleared each time the sub-form opens.
                newProfileName = string.Empty;
            }
        }
    }

    public void OnGUI()
    {
        if (skin != null)
        {
            // Applied at the start of each pass so every control drawn below uses it.
            GUI.skin = skin;
        }

        switch (state)
        {
            case MainMenuState.SELECT_PROFILE:

			profilesMenu.DrawGUIComponent();
		
            break;
        case MainMenuState.CHOOSE_GENDER:
            choosePilotMenu.DrawGUIComponent();

            break;
        case MainMenuState.ENTER_NAME:
            enterNameMenu.DrawGUIComponent();

            break;
        case MainMenuState.MAIN_MENU:
            mainMenu();
            break;
        case MainMenuState.LEVEL_SELECT:
            levelSelect.Draw();

            break;
        case MainMenuState.WEAPON_SELECT:

            // Weapon select draws nothing here.
            break;
        case MainMenuState.OPTIONS_MENU:
            // These two states draw nothing themselves; they wait for the widget to turn itself
            // off and then fall back to the main menu.
            if (!optionsMenu.widgetEnabled)
            {
                state = MainMenuState.MAIN_MENU;
            }
            break;
        case MainMenuState.LEADERBOARD:
            if (!leaderboard.widgetEnabled)
            {
                state = MainMenuState.MAIN_MENU;
            }
            break;

        }
    }

    bool guiButton(GUIStyle style, int x, int y)
    {
        // Sizes the button to the style's normal background texture, so each style passed in must
        // have one; the label is empty because the texture is the visible face.
        return GUI.Button(new Rect(x, y, style.normal.background.width, style.normal.background.height), string.Empty, style);
    }

    private void mainMenuWind(int id)
    {
        // Buttons are stacked 70 pixels apart (y 20, 90, 160, 230) inside the 267x300 window.
        if (guiButton(campaignButton, 0, 20))
        {
            Application.LoadLevel("store");
        }

        if (guiButton(optionsButton, 0, 90))
        {
            Application.LoadLevel("options");
        }

        if (guiButton(leaderboardButton, 0, 160))
        {
            Application.LoadLevel("leaderboard");
        }

        if (guiButton(creditsButton, 0, 230))
        {
            Application.LoadLevel("credits");
        }

    }


    public void callback(bool result)
    {
        Debug.Log("Sending score!");
    }

    public void scoreCallback(bool result)
    {

        Debug.Log("Score Result: " + result);
    }

    public void activateGameCenter()
    {
        // The first call only starts authentication, whose callback just logs; a call after the
        // user is authenticated reports a score of 1000 to the "campaign" board and opens the Game
        // Center leaderboard UI.
        if (!Social.localUser.authenticated)
        {

            Social.localUser.Authenticate(callback);
        }
        else
        {
            Social.ReportScore(1000, "campaign", scoreCallback);

            UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform p = new UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform();

            p.ShowLeaderboardUI();
        }
    }

    private void mainMenu()
    {
        // Centres the logo horizontally: on a 1024-wide screen a 512-wide logo is drawn at x 256.
        GUI.DrawTexture(new Rect((Screen.width - logo.width)/2, 10, logo.width, logo.height), logo);
        // Window id 0 is centred with integer division; on a 1024x768 screen its corner is at
        // (378, 234).
        GUI.Window(0, new Rect((Screen.width - 267) / 2, (Screen.height - 300) / 2, 267, 300), mainMenuWind, string.Empty);

        closeProfileBackground.DrawGUIComponent();
        closeProfileButton.DrawGUIComponent();

        gameCenter.DrawGUIComponent();


        // Reads ActiveProfile.name, so an active profile must be set before this state is drawn.
        GUI.Label(new Rect(100, Screen.height - 67, 100, 67), ProfileManager.ActiveProfile.name);
    }
}
