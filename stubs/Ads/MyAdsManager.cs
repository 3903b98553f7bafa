// Stand-in for the in-house ads plugin (MyAdsManager, eMyAdsTypes, in UnityEngine.UI as the scripts name it): prints each request; a rewarded video answers 30 unscaled frames later.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public enum eMyAdsTypes
	{
		Banner,
		INTERSTITIAL,
		ETIMED_INTERSTITIAL,
		RewardVedio
	}

	public class MyAdsManager
	{
		const int RewardFrames = 30;

		static MyAdsManager instance;
		readonly List<PendingReward> pending = new List<PendingReward>();
		Action<eMyAdsTypes, bool> callback;
		bool hooked;

		class PendingReward
		{
			public int framesLeft;
			public bool filled;
		}

		public static MyAdsManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MyAdsManager();
				}
				return instance;
			}
		}

		public void SetCallback(Action<eMyAdsTypes, bool> callback)
		{
			this.callback = callback;
		}

		public void ShowAds(eMyAdsTypes type, string placement)
		{
			EngineHost.Print("[ads] show " + type + (string.IsNullOrEmpty(placement) ? "" : " " + placement));
			if (type != eMyAdsTypes.RewardVedio)
			{
				return;
			}
			if (!hooked)
			{
				hooked = true;
				EngineHost.EndOfFrame += CountFrame;
			}
			pending.Add(new PendingReward { framesLeft = RewardFrames, filled = Application.internetReachability != NetworkReachability.NotReachable });
		}

		void CountFrame()
		{
			foreach (PendingReward reward in pending.ToArray())
			{
				if (--reward.framesLeft > 0)
				{
					continue;
				}
				pending.Remove(reward);
				EngineHost.Print(reward.filled ? "[ads] reward video watched" : "[ads] reward video not filled");
				if (callback != null)
				{
					callback(eMyAdsTypes.RewardVedio, reward.filled);
				}
			}
		}
	}
}
