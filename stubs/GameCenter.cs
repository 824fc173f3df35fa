// Plain stand-in for Game Center's plugin, a sign-in and leaderboard service that is not rebuilt
// here: one local player who is always signed in when asked, and boards kept in memory for the
// run, each holding that player's best score. A report and an opened board are printed.
using System;
using System.Collections.Generic;

/// <summary>
/// Which scores of a board are shown.
/// </summary>
public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
	AllTime
}

/// <summary>
/// Signs the local player in, keeps the best score reported to each board, and prints each report
/// and each board opened.
/// </summary>
public static class GameCenterBinding
{
	private static bool authenticated;
	private static Dictionary<string, long> best = new Dictionary<string, long>();

	public static bool isGameCenterAvailable()
	{
		return true;
	}

	public static void authenticateLocalPlayer()
	{
		authenticated = true;
	}

	public static bool isPlayerAuthenticated()
	{
		return authenticated;
	}

	public static string playerIdentifier()
	{
		return authenticated ? "G:local" : null;
	}

	public static string playerAlias()
	{
		return authenticated ? "Player" : null;
	}

	public static void reportScore(long score, string leaderboardId)
	{
		Console.WriteLine("score " + score + " reported to " + leaderboardId);
		if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId])
			best[leaderboardId] = score;
	}

	public static void showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope timeScope, string leaderboardId)
	{
		Console.WriteLine("leaderboard " + leaderboardId + " (" + timeScope + ")");
		if (best.ContainsKey(leaderboardId))
			Console.WriteLine("  1. " + playerAlias() + " " + best[leaderboardId]);
		else
			Console.WriteLine("  no scores");
	}
}
