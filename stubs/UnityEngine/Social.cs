// Stand-in for UnityEngine's Social API (local platform): one local player who signs in at once; scores and achievements are kept in memory and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public string userName => "Player1";
			public string id => "local-1";
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				if (!authenticated)
				{
					authenticated = true;
					EngineHost.Print("[social] signed in " + userName);
				}
				callback?.Invoke(true);
			}
		}

		static readonly LocalUser user = new LocalUser();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static ILocalUser localUser => user;

		// Kept only when signed in, like the local platform.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			EngineHost.Print("[social] report " + score + " to " + board);
			if (user.authenticated && (!scores.TryGetValue(board, out long best) || score > best))
			{
				scores[board] = score;
			}
			callback?.Invoke(user.authenticated);
		}

		public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			EngineHost.Print("[social] progress " + achievementId + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (user.authenticated && (!achievements.TryGetValue(achievementId, out double p) || progress > p))
			{
				achievements[achievementId] = progress;
			}
			callback?.Invoke(user.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			EngineHost.Print("[social] achievements" + (achievements.Count == 0 ? ": none" : ""));
			foreach (KeyValuePair<string, double> a in achievements)
			{
				EngineHost.Print("[social] achievement " + a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture));
			}
		}

		public static void ShowLeaderboardUI()
		{
			if (scores.Count == 0)
			{
				EngineHost.Print("[social] leaderboards: none");
			}
			foreach (string board in scores.Keys)
			{
				PrintLeaderboard(board);
			}
		}

		// For the Google Play Games stand-in.
		public static long BestScore(string board) => scores.TryGetValue(board, out long best) ? best : 0;

		public static void PrintLeaderboard(string board)
		{
			EngineHost.Print("[social] leaderboard " + board + ": " + (scores.TryGetValue(board, out long best) ? user.userName + " " + best : "no scores"));
		}
	}
}
