/*
 * Makes round trips to the HTTP service through GameTest's Request helper, loading each call's
 * text into a response type and checking it. The tests post scores and read both leaderboard
 * queries, send a profile and a picture and read them back, and check a reply's hash against the
 * private key.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest {
    [Fact]
    public void ScoresReachTheServiceAndBothLeaderboardFormsReadThem() {
        string ace = Name("Ace");
        string session = CreateAndLogIn(ace, "pw").Session;
        string other = CreateAndLogIn(Name("Bee"), "pw").Session;
        XmlServiceResponse added = new XmlServiceResponse();
        added.Load(Request((o, m) => HttpServiceAction.addScoreAction(session, 9000002, 1, 2, 90, o, m)).text);
        // ResponseCode 0 marks the accepted score here; the unknown-session reply in the third
        // test gets -1.
        Assert.Equal(0, added.ResponseCode);
        Request((o, m) => HttpServiceAction.addScoreAction(other, 9000001, 0, 77, 60, o, m));
        Request((o, m) => HttpServiceAction.addScoreAction(session, 700, 0, 77, 60, o, m));

        LeaderBoardResponse all = new LeaderBoardResponse();
        all.Load(Request((o, m) => HttpServiceAction.leaderboardAction(0, 1000, o, m)).text);
        Assert.True(all.IsValid);
        ScoreItem first = all.scores.Find(s => s.username == ace);
        Assert.Equal(9000002, first.score);
        Assert.Equal("1", first.gamemode);
        // Ace's higher score is expected to be listed before the same account's 700.
        Assert.True(all.scores.IndexOf(first) < all.scores.FindIndex(s => s.score == 700));

        LeaderBoardResponse map = new LeaderBoardResponse();
        // Bee's 9000001 and Ace's 700 were both posted with 77; the test expects two pages and
        // only the 700 in this one.
        map.Load(Request((o, m) => HttpServiceAction.leaderboardAction(1, 1, 77, o, m)).text);
        Assert.Equal(2, map.pages);
        Assert.Equal(700, Assert.Single(map.scores).score);
    }

    [Fact]
    public void TheProfileAndItsPictureGoToTheServiceAndComeBack() {
        LoginResponse login = CreateAndLogIn(Name("Ace"), "pw");
        Request((o, m) => HttpServiceAction.updateProfileAction(login.Session, 4, 1, o, m));
        ProfileResponse profile = new ProfileResponse();
        profile.Load(Request((o, m) => HttpServiceAction.getProfileAction(login.Session, o, m)).text);
        Assert.True(profile.IsValid);
        Assert.Equal(4, profile.Campaign);
        Assert.Equal(1, profile.Difficulty);

        Request((o, m) => HttpServiceAction.uploadProfilePicture(login.Session, Png(32, 16), o, m));
        WWW picture = Request((o, m) => HttpServiceAction.getProfilePicture(login.UserId, o, m));
        Assert.Equal(32, picture.texture.width);
        Assert.Equal(16, picture.texture.height);
    }

    [Fact]
    public void ARepliesHashMustFitTheKeyAndAnUnknownSessionIsRefused() {
        ProfileResponse reply = new ProfileResponse();
        reply.Load(Request((o, m) => HttpServiceAction.getProfileAction("nobody", o, m)).text);
        Assert.Equal(-1, reply.ResponseCode);
        Assert.True(reply.IsValid);
        // IsValid checks against the key at the time of the call, so changing the key after
        // loading makes the same reply invalid.
        HttpServiceManager.Instance.PrivateKey = "another key";
        Assert.False(reply.IsValid);
    }

    // The header of a PNG image of that size.
    public static byte[] Png(int width, int height) {
        byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0 };
        // Width and height each go into one byte, so values above 255 keep only their low eight
        // bits.
        png[19] = (byte)width;
        png[23] = (byte)height;
        return png;
    }
}
