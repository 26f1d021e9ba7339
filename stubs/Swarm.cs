/*
 * Stand-in for a third-party online leaderboard SDK. No one is signed in; showing a board prints a "[swarm]" line.
 */
using System;

public static class SwarmLeaderboard
{
	public static void showLeaderboard(int leaderboardId)
	{
		Console.WriteLine("[swarm] leaderboard " + leaderboardId);
	}
}
