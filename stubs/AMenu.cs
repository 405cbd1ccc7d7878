// Stand-in for AMenu, the Android-side bridge to the shop and the banners (a device, not rebuilt): it
// logs the calls, and the shop answers unpaid unless a test's own call set a paid answer.
using System;
using UnityEngine;

public class AMenu
{
	static AMenu instance;
	public bool paid;

	public static AMenu mInstance { get { return instance ?? (instance = new AMenu()); } }

	public void callVoidJavaMethod(string name, params object[] args) { Debug.Log("AMenu." + name + "(" + string.Join(", ", args) + ")"); }
	public void showRateCenter(int n) { Debug.Log("AMenu.showRateCenter(" + n + ")"); }

	public void showOpenShopMsg(int carId, Action<bool> done)
	{
		Debug.Log("AMenu.showOpenShopMsg(" + carId + ") paid: " + paid);
		done(paid);
	}
}
