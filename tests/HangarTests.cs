/*
 * Covers the hangar, where two weapons and a fighter are chosen, the level select, and the
 * campaign progress the profile keeps. Hangar boots the game manager and links a weapon select
 * handler and a stats widget built from controls; the stats object starts inactive. Pick clicks a
 * weapon select button and Press clicks a stats button by its y. Tests set up the profile before
 * calling Hangar, either by hand or by logging in so the widget loads unlock state from the
 * service.
 */
using RealmGames;
using RG.CGUI;
using UnityEngine;
using Xunit;

public class HangarTests : GameTest {
    static StatsWidget Hangar() {
        FirstScene.Boot(Scenes.GameManagerPrefab(), Key);
        GameObject select = new GameObject("WeaponSelect");
        GameObject stats = new GameObject("Stats");
        // The weapon select comes first; the first test reaches the stats by picking two weapons,
        // and the second switches them on by hand.
        stats.active = false;
        WeaponSelectHandler weapons = select.AddComponent<WeaponSelectHandler>();
        StatsWidget widget = stats.AddComponent<StatsWidget>();
        weapons.statsScreen = widget;
        widget.weaponSelect = weapons;
        widget.turnTable = stats.AddComponent<TurnTable>();
        // The preview fighter is expected to sit at this turntable position.
        widget.turnTable.position = new Vector3(0, 0, 50);
        // Confirm, next, previous and back sit at y 0, 50, 100 and 150, which Press hits 10 pixels
        // in.
        widget.confirmButton = FirstScene.Control<GUIButton>(stats, "confirm", 0, 0, "OnConfirmButton");
        FirstScene.Control<GUIButton>(stats, "next", 0, 50, "onNextFighter");
        FirstScene.Control<GUIButton>(stats, "previous", 0, 100, "onPrevFighter");
        FirstScene.Control<GUIButton>(stats, "back", 0, 150, "OnBackButton");
        widget.shield = FirstScene.Control<GUIProgressBar>(stats, "shield", 0, 0);
        widget.regen = FirstScene.Control<GUIProgressBar>(stats, "regen", 0, 0);
        widget.loading = FirstScene.Control<GUILoopingImage>(stats, "busy", 0, 0);
        widget.loadingWindow = FirstScene.Control<GUILib.GUIWindow>(stats, "window", 0, 0);
        widget.normalUnlock = new GameObject("normal lock");
        widget.hardUnlock = new GameObject("hard lock");
        EngineHost.Frame();
        return widget;
    }

    static void Press(float y) {
        EngineHost.Click(10, y + 10);
        EngineHost.Frame();
    }

    // Clicks the weapon select's button at y: the first spans 100 to 145, the second 150 to 195.
    static void Pick(float y) {
        EngineHost.Click(420, y);
        EngineHost.Frame(2);
    }

    [Fact]
    public void TheHangarPicksWeaponsAndAFighterThenLeadsToTheLevelSelect() {
        Profile profile = ProfileManager.ActiveProfile;
        // Buying the machine gun and pulse and setting difficulty 1 decides which weapons the two
        // pages offer.
        profile.machine.purchased = profile.pulse.purchased = true;
        profile.Difficulty = 1;
        StatsWidget stats = Hangar();
        // The first page offers laser and machine gun; picking the second button takes the machine
        // gun, and the next page then offers beam and pulse.
        Assert.True(Shown("laser") && Shown("machine gun") && !Shown("plasma") && !Shown("beam"));
        Pick(160);
        Assert.True(Shown("beam") && Shown("pulse") && !Shown("missile") && !Shown("laser"));
        Pick(160);
        Assert.Equal("machine gun", profile.Primary.className);
        Assert.Equal("pulse", profile.Secondary.className);
        Assert.True(Shown("confirm"));
        Assert.Equal(1, stats.selectedFighter.shieldHitPoints);

        // Two presses of next move from the fighter with 1 shield hit point to the one with 3, and
        // the shield bar follows.
        Press(50);
        Press(50);
        Fighter preview = stats.selectedFighter;
        Assert.Equal(3, preview.shieldHitPoints);
        Assert.Equal(3, stats.shield.progressValue);
        EngineHost.RunSeconds(1);
        Assert.Equal(new Vector3(0, 0, 50), preview.transform.position);
        // After a second the preview stays on the turntable but has turned away from this
        // rotation.
        Assert.NotEqual(Quaternion.Euler(20, 180, 0), preview.transform.rotation);

        // Confirm leaves the hangar for the level select.
        Press(0);
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    [Fact]
    public void FightersWrapAroundAndUnlockWithTheDifficulty() {
        LoginResponse login = CreateAndLogIn(Name("Ace"), "pw");
        // The service profile is changed before the widget opens, and the wait on the busy image
        // lets the widget finish loading it.
        Request((o, m) => HttpServiceAction.updateProfileAction(login.Session, 0, 1, o, m));
        ProfileManager.ActiveProfile = new Profile("ace", false) { session = login.Session };
        StatsWidget stats = Hangar();
        stats.gameObject.SetActiveRecursively(true);
        Assert.True(EngineHost.RunUntil(() => !stats.loading.enabled));
        // Traced: next goes 2, 3, 4, 5, then wraps to 1, and previous from 1 wraps back to 5. The
        // fighter with 5 hit points is the only locked one, and it shows the hard lock instead of
        // an enabled confirm.
        float[] expected = { 2, 3, 4, 5, 1, 5 };
        bool[] open = { true, true, true, false, true, false };
        for (int i = 0; i < expected.Length; i++) {
            Press(i < 5 ? 50 : 100);
            Assert.Equal(expected[i], stats.selectedFighter.shieldHitPoints);
            Assert.Equal(open[i], stats.confirmButton.enabled);
            Assert.Equal(!open[i], stats.hardUnlock.active);
        }

        // Back hides the stats and returns to the weapon select, whose laser is drawn on the next
        // frame.
        Press(150);
        Assert.False(stats.gameObject.active);
        EngineHost.Frame();
        Assert.True(Shown("laser"));
        // Picking the first button twice reopens the stats on the same fighter, still locked
        // behind the hard lock.
        Pick(110);
        Pick(110);
        Assert.Equal(5, stats.selectedFighter.shieldHitPoints);
        Assert.True(stats.hardUnlock.active && !stats.normalUnlock.active);
    }

    [Fact]
    public void TheLevelSelectShowsEachShippedLevelAndStartsAnUnlockedOne() {
        // A saved campaign level of 1 opens Missions 1 and 2 and locks the rest.
        PlayerPrefs.SetInt("campaign_level", 1);
        Scenes.MainMenu(MainMenuGUI.MainMenuState.LEVEL_SELECT);
        EngineHost.Frame();
        Assert.True(Shown("Mission 1") && Shown("Mission 2") && Shown("Mission 3 (locked)") && Shown("Mission 10 (locked)"));
        // The third row, Mission 3, is locked, so nothing loads; the row above it starts Mission
        // 2, whose index is 1.
        EngineHost.Click(400, 210);
        EngineHost.Frame();
        Assert.Equal("", Application.loadedLevelName);
        EngineHost.Click(400, 160);
        EngineHost.Frame();
        Assert.Equal("level", Application.loadedLevelName);
        Assert.Equal(1, GameManager.Instance.SelectedLevel.LevelIndex);
    }

    [Fact]
    public void TheCampaignGrowsByOneAtMostAndTheTenthMissionRaisesTheDifficulty() {
        // Traced: the first completion of mission 0 raises the campaign to 1, a repeat does
        // nothing, and finishing mission 5 adds only one, giving 2.
        Profile profile = new Profile("ace", true);
        profile.UpdateCampaignLevel(0, 0);
        profile.UpdateCampaignLevel(0, 0);
        profile.UpdateCampaignLevel(5, 0);
        Assert.Equal(2, profile.CampaignLevel);
        profile.CampaignLevel = 9;
        // Finishing the tenth mission, index 9, wraps the campaign to 0 and raises the difficulty
        // to 1, which is also saved to the preferences.
        profile.UpdateCampaignLevel(9, 0);
        Assert.Equal(0, profile.CampaignLevel);
        Assert.Equal(1, profile.Difficulty);
        // With 0 as the second argument while Difficulty is 1, neither call moves the campaign off
        // 0.
        profile.UpdateCampaignLevel(0, 0);
        profile.UpdateCampaignLevel(9, 0);
        Assert.Equal(0, profile.CampaignLevel);
        Assert.Equal(1, profile.Difficulty);
        Assert.Equal(1, PlayerPrefs.GetInt("difficulty", 0));
        profile.Difficulty = 2;
        // At difficulty 2, finishing the tenth mission leaves the difficulty at 2.
        profile.UpdateCampaignLevel(9, 2);
        Assert.Equal(2, profile.Difficulty);
    }
}
