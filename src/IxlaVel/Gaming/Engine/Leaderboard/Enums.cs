/*
 * Enums of the local leaderboards; their names are the values the configuration gives.
 */
namespace IxlaVel.Gaming.Engine.Leaderboard
{
	public enum LeaderboardType
	{
		Score,
		Time
	}

	public enum ShortMethod
	{
		Ascending,
		Descending
	}
}
