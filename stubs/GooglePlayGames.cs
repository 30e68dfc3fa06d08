// Stand-in for the Google Play Games plug-in: sign-in succeeds, best scores are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
}

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		Dictionary<string, long> best = new Dictionary<string, long> ();

		public bool authenticated { get; private set; }

		public static void Activate () {
			Social.Active = new PlayGamesPlatform ();
		}

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated)
				best[board] = Math.Max (score, best.GetValueOrDefault (board));
			callback (authenticated);
		}

		/// <summary>
		/// Logs the kept best score, where the plug-in opens its leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI (string board) {
			Debug.Log ("Leaderboard " + board + ": best score " + best[board]);
		}
	}
}
