// Stand-ins for the small Android plugins: AdMobAndroid (interstitial ads: ready after a request,
// shown once), Analytics.gua (event hits are logged) and AN_PlusButton (the G+ button: keeps
// whether it is shown, where, and how often it was refreshed).
using System;
using UnityEngine;

public static class AdMobAndroid
{
	static bool ready;

	internal static void Reset() => ready = false;

	public static void requestInterstital(string adUnitId)
	{
		ready = true;
		Debug.Log("AdMob: interstitial loaded for " + adUnitId);
	}

	public static bool isInterstitalReady() => ready;

	public static void displayInterstital()
	{
		if (ready)
			Debug.Log("AdMob: interstitial shown");
		ready = false;
	}
}

public class Analytics
{
	public static readonly Analytics gua = new Analytics();

	public void sendEventHit(string category, string action, string label = null, int value = -1) => Debug.Log("Analytics: " + category + "/" + action);
}

public class AN_PlusButton
{
	public readonly string url;
	public bool isShown = true;
	public int x, y, refreshCount;
	public TextAnchor gravity;

	public AN_PlusButton(string url, Enum size, Enum annotation) { this.url = url; }

	public void SetGravity(TextAnchor gravity) => this.gravity = gravity;
	public void SetPosition(int x, int y) { this.x = x; this.y = y; }
	public void Show() => isShown = true;
	public void Hide() => isShown = false;
	public void Refresh() => refreshCount++;
}
