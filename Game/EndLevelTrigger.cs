using UnityEngine;

/// <summary>
/// Ends a won level: the profile's campaign progress is updated and, for an online profile, sent to
/// the score service with the score; the replies go to the summary that then shows.
/// </summary>
public class EndLevelTrigger : Trigger {
	public override void execute(Enemy entity) {
		GameManager manager = GameManager.Instance;
		Profile profile = ProfileManager.ActiveProfile;
		int index = manager.SelectedLevel.LevelIndex;
		
		profile.UpdateCampaignLevel(index, manager.Difficulty);
		GameObject summary = Object.Instantiate(Resources.Load("MissionFailed")) as GameObject;
		
		if (profile.LocalProfile) return;
		HttpServiceAction.updateProfileAction(profile.session, profile.CampaignLevel, profile.Difficulty, summary, "updateProfileAction");
		HttpServiceAction.addScoreAction(profile.session, manager.PlayerScore, manager.Difficulty, index, (int)manager.GameTime, summary, "scoreRegistered");
	}
}
