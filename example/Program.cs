// The start: builds the menu scene, activates it, runs one command at a time (from the arguments, or
// one per line on standard input) and prints the screen after each. Logs go to standard error.
//   Method [args]       clicks that GUIMenuLogic method by name, as NGUI does
//   Type.Method [args]  the same on another live component
//   click N             clicks car thumbnail N
//   back                presses the back key for one frame
//   wait S              runs S seconds of frames
// PurchaseCar and StarterPackWasBought are not buttons: they run only on a paid shop answer, so they
// are refused here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly string[] paidAnswerOnly = { "PurchaseCar", "StarterPackWasBought" };

	public static void Main(string[] args)
	{
		Scenes.BuildMenu();
		Time.Advance(0);
		Print();
		IEnumerable<string> commands = args.Length > 0 ? args : ReadLines();
		foreach(string command in commands.Where(c => c.Trim() != "")) Run(command);
		PlayerPrefs.Save();
	}

	public static void Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words[0];
		int dot = name.IndexOf('.');
		try
		{
			if(name == "wait") Time.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if(name == "back") Input.Press(KeyCode.Escape);
			else if(name == "click") Manager.Instance.guiMenuLogic.CarsGrid.transform.GetChild(int.Parse(words[1])).gameObject.SendMessage("OnClick");
			else if(paidAnswerOnly.Contains(name.Substring(dot + 1))) Debug.LogError(command + ": runs only on a paid shop answer");
			else {
				object target = dot < 0 ? Manager.Instance.guiMenuLogic : UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == name.Substring(0, dot));
				if(target == null) throw new MissingMemberException("no live component " + name.Substring(0, dot));
				new EventDelegate(target, name.Substring(dot + 1)) { parameters = words.Skip(1).ToArray() }.Execute();
			}
		}
		catch(Exception e)
		{
			Debug.LogError(command + ": " + (e.InnerException ?? e).Message);
		}
		Time.Advance(0);
		Console.WriteLine("> " + command);
		Print();
	}

	static IEnumerable<string> ReadLines()
	{
		string line;
		while((line = Console.ReadLine()) != null) yield return line;
	}

	// The active objects of the scene, indented by hierarchy, with each label's text and sprite's name.
	static void Print()
	{
		foreach(Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) if(t.parent == null) Print(t, 0);
	}

	static void Print(Transform t, int depth)
	{
		if(!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		Console.WriteLine(new string(' ', depth * 2) + t.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null && sprite.spriteName != "" ? " [" + sprite.spriteName + "]" : ""));
		foreach(Transform child in t) Print(child, depth + 1);
	}
}
