// Stand-in for the iOS plug-in's Game Center: signs in at once, keeps achievements and best
// scores in memory, logs what it shows and dispatches the plug-in's events.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterEvents
{
	public const string GAME_CENTER_PLAYER_AUTHENTICATED = "game_center_player_authenticated";
	public const string GAME_CENTER_ACHIEVEMENTS_LOADED = "game_center_achievements_loaded";
	public const string GAME_CENTER_ACHIEVEMENT_PROGRESS = "game_center_achievement_progress";
	public const string GAME_CENTER_ACHIEVEMENTS_RESET = "game_center_achievements_reset";
	public const string GAME_CENTER_LEADER_BOARD_SCORE_LOADED = "game_center_leader_board_score_loaded";
}

public class AchievementTemplate
{
	public string id;
	public float progress;
}

public class LeaderBoardScoreData
{
	public string leaderBoardId;
	public long leaderBoardScore;
}

public static class GameCenterManager
{
	public static EventDispatcherBase dispatcher = new EventDispatcherBase();
	public static List<AchievementTemplate> achievements = new List<AchievementTemplate>();
	private static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

	static GameCenterManager()
	{
		Player.Resetting += delegate
		{
			dispatcher = new EventDispatcherBase();
			achievements.Clear();
			_scores.Clear();
		};
	}

	public static void init()
	{
		Debug.Log("[GameCenter] player signed in");
		dispatcher.dispatch(GameCenterEvents.GAME_CENTER_PLAYER_AUTHENTICATED);
		dispatcher.dispatch(GameCenterEvents.GAME_CENTER_ACHIEVEMENTS_LOADED);
	}

	public static void registerAchievement(string id)
	{
		Find(id);
	}

	public static void submitAchievement(float percent, string id)
	{
		submitAchievement(percent, id, false);
	}

	public static void submitAchievement(float percent, string id, bool isCompleteNotification)
	{
		AchievementTemplate a = Find(id);
		float before = a.progress;
		a.progress = Mathf.Max(before, Mathf.Clamp(percent, 0f, 100f));
		Debug.Log("[GameCenter] achievement " + id + " submitted at " + percent + "%");
		if (isCompleteNotification && before < 100f && a.progress >= 100f) showAchievementsBanner(id);
		dispatcher.dispatch(GameCenterEvents.GAME_CENTER_ACHIEVEMENT_PROGRESS, a);
	}

	public static float getAchievementProgress(string id)
	{
		return Find(id).progress;
	}

	public static void resetAchievements()
	{
		foreach (AchievementTemplate a in achievements) a.progress = 0f;
		Debug.Log("[GameCenter] achievements reset");
		dispatcher.dispatch(GameCenterEvents.GAME_CENTER_ACHIEVEMENTS_RESET);
	}

	/// <summary>
	/// The best score stays only in this process's memory and is cleared on Player.Resetting; Game
	/// Center itself keeps leaderboard scores on Apple's servers.
	/// </summary>
	public static void reportScore(long score, string leaderBoardId)
	{
		long best;
		if (!_scores.TryGetValue(leaderBoardId, out best) || score > best) _scores[leaderBoardId] = score;
		Debug.Log("[GameCenter] score " + score + " reported to " + leaderBoardId);
	}

	public static void showLeaderBoard(string leaderBoardId)
	{
		long score;
		_scores.TryGetValue(leaderBoardId, out score);
		Debug.Log("[GameCenter] leaderboard " + leaderBoardId + ": best score " + score);
		dispatcher.dispatch(GameCenterEvents.GAME_CENTER_LEADER_BOARD_SCORE_LOADED,
			new LeaderBoardScoreData { leaderBoardId = leaderBoardId, leaderBoardScore = score });
	}

	public static void showAchievements()
	{
		Debug.Log("[GameCenter] achievements:");
		foreach (AchievementTemplate a in achievements) Debug.Log("[GameCenter]   " + a.id + " " + a.progress + "%");
	}

	public static void showAchievementsBanner(string title)
	{
		Debug.Log("[GameCenter] banner: " + title);
	}

	private static AchievementTemplate Find(string id)
	{
		AchievementTemplate a = achievements.Find(t => t.id == id);
		if (a == null) achievements.Add(a = new AchievementTemplate { id = id });
		return a;
	}
}
