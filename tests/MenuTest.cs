using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh menu scene through the example's host: no saved state, an unpaid store.
public abstract class MenuTest
{
	protected GUIMenuLogic menu;
	protected StringWriter log;

	protected MenuTest()
	{
		Start();
	}

	protected static Manager manager { get { return Manager.Instance; } }

	// saved runs before the scene is built, beforeFirstFrame after it is activated.
	protected void Start(Action saved = null, Action beforeFirstFrame = null)
	{
		PlayerPrefs.DeleteAll();
		AMenu.mInstance.paid = false;
		Unibiller.purchaseCounts.Clear();
		Unibiller.DebitBalance("credits", Unibiller.GetCurrencyBalance("credits"));
		AndroidJavaObject.answers.Clear();
		if(saved != null) saved();
		Console.SetError(log = new StringWriter());
		menu = Scenes.BuildMenu();
		if(beforeFirstFrame != null) beforeFirstFrame();
		Time.Advance(0);
	}

	// A button click, as the scene binds it: by method name.
	protected void Click(string method, params string[] args)
	{
		new EventDelegate(menu, method) { parameters = args }.Execute();
	}

	protected void PressBack()
	{
		Input.Press(KeyCode.Escape);
		Time.Advance(0);
	}

	protected static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }
	protected static bool Shown(GameObject go) { return go.activeInHierarchy; }
	protected bool Logged(string text) { return log.ToString().Contains(text); }
	protected int Count(string text) { return log.ToString().Split('\n').Count(line => line.Contains(text)); }
	protected InfoCar CurrentCar { get { return menu.currentCar.GetComponent<InfoCar>(); } }
}
