/// <summary>
/// Plain record for one leaderboard row, filled by LeaderBoardResponse.
/// </summary>
public class ScoreItem {
	public int id;
	public int userid;
	public string username;
	public int score;
	public string gamemode;
	public string created;
}
