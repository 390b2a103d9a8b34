// Stand-in for Google Play Games: no Play Games service is here, so each call prints one line.
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public static void Activate() {
			Debug.Log("Play Games activated");
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Debug.Log("Leaderboard " + leaderboardId + " shown");
		}
	}
}
