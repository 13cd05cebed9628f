// The start: Unity is the host that loads these scripts, and this does the host's part and no more.
// It builds the first scene as Unity would load it (the persistent object with the ads manager,
// the G+ button and the in-app purchases), runs frames until the game asks for the scene named by
// AdIDs.NextLevel, prints that and ends.
using System;
using UnityEngine;

class Program
{
	static int Main()
	{
		Host.Reset();
		// A reachable network, so the game tries its two XML addresses before the bundled copy.
		Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);

		GameObject manager = new GameObject("OBMENOAdsManager");
		manager.SetActive(false);
		manager.AddComponent<OBMENOAdsManager>();
		manager.AddComponent<GPlus>();
		manager.AddComponent<OBMENOInApps>().allSkus = new[] { "remove_ads", "unlock_all_guns", "unlock_all_levels", "coins_30000", "coins_75000", "coins_125000", "coins_420000", "coins_750000" };
		manager.AddComponent<OBMENOInAppManager>();
		manager.SetActive(true);

		if (!Host.RunUntil(() => Host.LoadedScenes.Contains(AdIDs.NextLevel)) || Host.Exceptions.Count > 0)
		{
			Console.WriteLine("The game did not reach " + AdIDs.NextLevel);
			return 1;
		}
		Console.WriteLine("Scene requested: " + AdIDs.NextLevel);
		return 0;
	}
}
