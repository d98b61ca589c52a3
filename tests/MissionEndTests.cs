/*
 * Checks the end-of-mission summary, which counts up over several seconds to a total built from
 * score, difficulty, lives and damage. Losing the last life or finishing a level shows it. A won
 * level also raises the campaign and sends the progress and score to the service.
 */
using UnityEngine;
using Xunit;

public class MissionEndTests : GameTest {
    [Fact]
    public void LosingTheLastLifeShowsTheSummaryWhoseButtonLeadsToTheLevelSelect() {
        GameManager manager = Scenes.StartLevel(0);
        EngineHost.RunSeconds(3);
        // With one life left, 5 damage ends the mission three seconds in, shown as 00:03 at NORMAL
        // difficulty, and the HUD is removed.
        manager.PlayerLives = 1;
        manager.PlayerScore = 10000;
        manager.Player.takeDamage(5);
        EngineHost.Frame();
        MissionFailed summary = (MissionFailed)Object.FindObjectOfType(typeof(MissionFailed));
        Assert.True(Shown("00:03") && Shown("NORMAL"));
        Assert.Equal(0f, summary.kills.progressValue);
        Assert.Null(Object.FindObjectOfType(typeof(InGameHUD)));
        // The count reaches 9,990, which is 10000 less 2 for each of the 5 damage points, only
        // between three and 6.5 seconds.
        EngineHost.RunSeconds(3);
        Assert.False(Shown("9,990"));
        EngineHost.RunSeconds(3.5f);
        Assert.True(Shown("9,990"));

        EngineHost.Click(10, 710);
        EngineHost.Frame();
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    [Fact]
    public void WinningALevelRecordsTheProgressAndSendsItWithTheScore() {
        string name = Name("Ace");
        LoginResponse login = CreateAndLogIn(name, "pw");
        Profile profile = new Profile(name, false) { session = login.Session, userid = login.UserId };
        ProfileManager.ActiveProfile = profile;
        // Reaching position 20 ends the level, mission index 3.
        GameManager manager = Scenes.StartLevel(3, "<level><trigger><spawn/></trigger><trigger position='20'><endlevel/></trigger></level>");
        manager.PlayerScore = 4321;
        // With the campaign at 3, winning mission 3 raises it to 4, and the service profile is
        // expected to hold the same value.
        profile.CampaignLevel = 3;
        Assert.True(EngineHost.RunUntil(() => EngineHost.Log.Exists(l => l.Contains("score registered"))));
        Assert.Equal(4, profile.CampaignLevel);

        ProfileResponse stored = new ProfileResponse();
        stored.Load(Request((o, m) => HttpServiceAction.getProfileAction(login.Session, o, m)).text);
        Assert.Equal(4, stored.Campaign);
        LeaderBoardResponse board = new LeaderBoardResponse();
        board.Load(Request((o, m) => HttpServiceAction.leaderboardAction(0, 10, 3, o, m)).text);
        Assert.Contains(board.scores, s => s.username == name && s.score == 4321);
        EngineHost.RunSeconds(7);
        // The total 19,321 is the 4321 score plus 15000 for three lives kept.
        Assert.True(Shown("19,321"));
    }

    /// <summary>
    /// Worked rows: difficulty 2 triples a score of 1000. One, two and three lives add 1000, 5000
    /// and 15000. Each damage point costs 2, so 1000 becomes 800, and 100 shows 0 rather than a
    /// negative.
    /// </summary>
    [Theory]
    [InlineData(1000, 2, 0, 0, "3,000")]
    [InlineData(0, 0, 3, 0, "15,000")]
    [InlineData(0, 0, 2, 0, "5,000")]
    [InlineData(0, 0, 1, 0, "1,000")]
    [InlineData(1000, 0, 0, 100, "800")]
    [InlineData(100, 0, 0, 100, "0")]
    [InlineData(1234567, 0, 0, 0, "1,234,567")]
    public void TheSummaryCountsTheScoreUpToItsTotal(int score, int difficulty, int lives, float damage, string shown) {
        GameManager manager = Scenes.StartLevel(0);
        manager.PlayerScore = score;
        manager.Difficulty = difficulty;
        manager.PlayerLives = lives;
        manager.PlayerDamage = damage;
        // The summary is created directly, and nine seconds lets its count finish.
        Object.Instantiate(Resources.Load("MissionFailed"));
        EngineHost.RunSeconds(9);
        Assert.True(Shown(shown));
    }
}
