// Stand-ins for the ad networks behind Manager.ads and for the analytics service (not rebuilt): each
// call logs what it was given.
using UnityEngine;

public class AdsManager
{
	public float timeFromLastPlay;

	public void CheckForTimeInterstitial() { Debug.Log("Ads.CheckForTimeInterstitial"); }
	public void ShowAdmobOrHeyzap(bool rewarded, string admobPlacement, string globalPlacement) { Debug.Log("Ads.ShowAdmobOrHeyzap " + rewarded + " " + admobPlacement + " " + globalPlacement); }
}

public class ManagerAnalytics
{
	public static readonly ManagerAnalytics instance = new ManagerAnalytics();

	public void FireStartGame(string car, string mode) { Debug.Log("Analytics StartGame " + car + " " + mode); }
	public void FireIAPClicked(string item, string place) { Debug.Log("Analytics IAPClicked " + item + " " + place); }
	public void FireCarUnlocked(string car, string how) { Debug.Log("Analytics CarUnlocked " + car + " " + how); }
}
