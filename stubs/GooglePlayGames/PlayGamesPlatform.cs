// Stand-in for Google Play Games' Social platform: the engine's sign-in and achievements stand-in,
// plus leaderboards that keep each board's best score and log it when shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : GameCenterPlatform, ISocialPlatform
	{
		private readonly Dictionary<string, long> _best = new Dictionary<string, long>();

		public static void Activate()
		{
			Social.Active = new PlayGamesPlatform();
			Debug.Log("[PlayGames] activated");
		}

		public new void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!_best.TryGetValue(board, out best) || score > best) _best[board] = score;
			base.ReportScore(score, board, callback);
		}

		public void ShowLeaderboardUI(string board)
		{
			long best;
			Debug.Log("[PlayGames] leaderboard " + board + ": " + (_best.TryGetValue(board, out best) ? "best score " + best : "no scores"));
		}
	}
}
