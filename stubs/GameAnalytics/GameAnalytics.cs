// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): each event prints one "[analytics] ..." line; nothing is sent.
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	public enum GAResourceFlowType
	{
		Source,
		Sink
	}

	public static class GameAnalytics
	{
		static string Num(double value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static void NewDesignEvent(string eventName)
		{
			EngineHost.Print("[analytics] design " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			EngineHost.Print("[analytics] design " + eventName + " " + Num(eventValue));
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score)
		{
			EngineHost.Print("[analytics] progression " + status + " " + progression01 + " " + score);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			EngineHost.Print("[analytics] resource " + flowType + " " + currency + " " + Num(amount) + " " + itemType + " " + itemId);
		}

		/// <summary>
		/// Receipt and signature are ignored here; the SDK sends them for validation.
		/// </summary>
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			EngineHost.Print("[analytics] business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}
	}
}
