// Stand-in for Google Play Games' PlayGamesPlatform: initialise/activate print "[gpgs] ..." lines; sign-in and scores stay with the engine stand-in's Social.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		readonly ISavedGameClient savedGame = new LocalSavedGameClient();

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

		public ISavedGameClient SavedGame
		{
			get { return savedGame; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			EngineHost.Print("[gpgs] initialise");
		}

		// The engine stand-in's Social.localUser is the signed-in local player, so activating only prints.
		public static PlayGamesPlatform Activate()
		{
			EngineHost.Print("[gpgs] activate");
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			EngineHost.Print("[gpgs] show leaderboard " + leaderboardId);
			Social.PrintLeaderboard(leaderboardId);
		}
	}
}
