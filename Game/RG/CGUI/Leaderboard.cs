/*
 * WidgetStart asks the score service for page 0. The reply comes back to leaderboardAction by name
 * on this object, and each Previous or Next click asks again for the new page while the old reply
 * stays shown.
 */
using UnityEngine;

namespace RG.CGUI {
	/// <summary>
	/// The score service's leaderboard, a page at a time, with previous, next and close. Close turns
	/// the widget off.
	/// </summary>
	public class Leaderboard : BaseWidget {
		public int itemsPerPage = 10;
		
		private int page = 0;
		private LeaderBoardResponse response;
		
		public override void WidgetStart() {
			requestPage();
		}
		
		private void requestPage() {
			HttpServiceAction.leaderboardAction(page, itemsPerPage, gameObject, "leaderboardAction");
		}
		
		public void leaderboardAction(WWW www) {
			LeaderBoardResponse reply = new LeaderBoardResponse();
			// A reply that fails to load or check leaves the last good page in place.
			if (reply.Load(www.text) && reply.IsValid) response = reply;
		}
		
		public override void WidgetUpdate() {
			float x = (Screen.width - 400) / 2;
			if (response != null) {
				for (int i = 0; i < response.scores.Count; i++) {
					ScoreItem item = response.scores[i];
					// Ranks go on across pages: page 2 with 10 per page starts at 21.
					GUI.Label(new Rect(x, 100 + i * 30, 400, 30), (page * itemsPerPage + i + 1) + ". " + item.username + " " + item.score);
				}
			}
			
			float y = 120 + itemsPerPage * 30;
			if (page > 0 && GUI.Button(new Rect(x, y, 120, 40), "Previous")) {
				page--;
				requestPage();
			}
			if (response != null && page + 1 < response.pages && GUI.Button(new Rect(x + 140, y, 120, 40), "Next")) {
				page++;
				requestPage();
			}
			if (GUI.Button(new Rect(x + 280, y, 120, 40), "Close")) {
				widgetEnabled = false;
			}
		}
	}
}
