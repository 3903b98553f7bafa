// Stand-in for the Heyzap ads SDK: the one call the scripts make prints a "[heyzap] ..." line.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void ShowMediationTestSuite()
		{
			EngineHost.Print("[heyzap] mediation test suite");
		}
	}
}
