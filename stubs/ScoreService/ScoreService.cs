// Stand-in for the game's score service, a game server that is not rebuilt: a small ASP.NET app
// that answers POST index.php/<action> for every action HttpServiceAction sends, with the XML that
// the game's response classes read, signed with the key shared with the game. Users, sessions,
// profiles, scores and pictures are kept in memory and checked for real.
// Settings: SCORE_SERVICE_KEY, the shared key; SCORE_SERVICE_URL (default http://127.0.0.1:5080).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class ScoreService {
    class User { public int Id; public string Name, Password; public int Exp, Level, Campaign, Difficulty; public byte[] Picture; }
    class Score { public User User; public int Value, Mode, Map; public DateTime Created; }

    readonly string key;
    readonly List<User> users = new List<User>();
    readonly Dictionary<string, User> sessions = new Dictionary<string, User>();
    readonly List<Score> scores = new List<Score>();

    ScoreService(string key) => this.key = key;

    public static WebApplication Start(string url, string key) {
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        WebApplication app = builder.Build();
        ScoreService service = new ScoreService(key);
        app.MapPost("/index.php/{action}", async (string action, HttpRequest request) => {
            IFormCollection form = await request.ReadFormAsync();
            lock (service) return service.Answer(action, form);
        });
        app.Urls.Add(url);
        app.Start();
        return app;
    }

    public static void Main() {
        string url = Environment.GetEnvironmentVariable("SCORE_SERVICE_URL") ?? "http://127.0.0.1:5080";
        WebApplication app = Start(url, Environment.GetEnvironmentVariable("SCORE_SERVICE_KEY") ?? "");
        Console.WriteLine("Score service stand-in on " + url);
        app.WaitForShutdown();
    }

    // As HttpServiceAction.hashString: MD5 in upper-case hex.
    static string Hash(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    static int Int(string text) => int.TryParse(text, out int i) ? i : 0;

    IResult Reply(int code, string message, params XElement[] elements) =>
        Results.Content(new XElement("response", new XElement("ResponseCode", code), new XElement("ResponseMessage", message),
            new XElement("ResponseHash", Hash(code + key)), elements).ToString(), "text/xml");

    IResult Answer(string action, IFormCollection form) {
        string F(string name) => form[name].ToString();
        User user = sessions.GetValueOrDefault(F("session"));
        bool sessionAction = action is "profile" or "updateprofile" or "addscore" or "uploadprofilepicture";
        if (sessionAction && user == null) return Reply(-1, "invalid session");
        switch (action) {
            case "createuser":
                if (F("hash") != Hash(F("username") + F("password") + key)) return Reply(3, "invalid request");
                if (users.Any(u => u.Name.Equals(F("username"), StringComparison.OrdinalIgnoreCase))) return Reply(2, "username already taken");
                users.Add(new User { Id = users.Count + 1, Name = F("username"), Password = F("password") });
                return Reply(0, "account created");
            case "login":
                user = users.FirstOrDefault(u => u.Name.Equals(F("user"), StringComparison.OrdinalIgnoreCase));
                if (user == null) return Reply(1, "unknown user");
                if (user.Password != F("pass")) return Reply(1, "wrong password");
                string session = Guid.NewGuid().ToString("N");
                sessions[session] = user;
                return Reply(0, "logged in", new XElement("Session", session), new XElement("UserId", user.Id));
            case "profile":
                return Reply(0, "profile", new XElement("exp", user.Exp), new XElement("level", user.Level),
                    new XElement("campaign", user.Campaign), new XElement("difficulty", user.Difficulty));
            case "updateprofile":
                user.Campaign = Int(F("campaign"));
                user.Difficulty = Int(F("difficulty"));
                return Reply(0, "profile updated");
            case "addscore":
                if (F("hash") != Hash(F("session") + F("gamemode") + F("gamescore") + F("gametime") + key)) return Reply(3, "invalid request");
                scores.Add(new Score { User = user, Value = Int(F("gamescore")), Mode = Int(F("gamemode")), Map = Int(F("mapid")), Created = DateTime.UtcNow });
                return Reply(0, "score registered");
            case "leaderboard":
                int perPage = Math.Max(1, Int(F("itemsperpage")));
                List<Score> board = scores.Where(s => F("mapid") == "" || s.Map == Int(F("mapid"))).OrderByDescending(s => s.Value).ToList();
                return Reply(0, "leaderboard", new XElement("scores", board.Skip(Int(F("startindex"))).Take(perPage).Select(s => new XElement("Score",
                        new XElement("userid", s.User.Id), new XElement("username", s.User.Name), new XElement("score", s.Value),
                        new XElement("gamemode", s.Mode), new XElement("created", s.Created.ToString("yyyy-MM-dd HH:mm:ss"))))),
                    new XElement("pages", (board.Count + perPage - 1) / perPage));
            case "uploadprofilepicture":
                MemoryStream png = new MemoryStream();
                form.Files["ufile"]?.CopyTo(png);
                user.Picture = png.ToArray();
                return Reply(0, "picture uploaded");
            case "profilepicture":
                byte[] picture = users.FirstOrDefault(u => u.Id == Int(F("userid")))?.Picture;
                return picture == null ? Results.NotFound() : Results.Bytes(picture, "image/png");
        }
        return Results.NotFound();
    }
}
