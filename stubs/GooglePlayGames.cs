/*
 * Stand-in for a third-party games-services plugin (platform, leaderboard UI) and the few of its types that the
 * game's copied plugin files name. No one is signed in; showing a board prints a "[gpg]" line.
 */
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Console.WriteLine("[gpg] activate");
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Console.WriteLine("[gpg] leaderboard " + leaderboardId);
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	// Empty: the copied plugin files import this namespace but use nothing from it.
	public static class Misc
	{
	}
}
