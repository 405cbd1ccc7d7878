// Stand-in for NGUI, the UI library the screens are built with (not to be had here): widgets, panels,
// buttons, grids, tweens, scene bindings by method name and localized texts, each doing its plain work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour { public Color color = Color.white; }
public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public UIAtlas atlas; public string spriteName = ""; }
public class UIAtlas : MonoBehaviour {}
public class UIRoot : MonoBehaviour {}
public class UIDrawCall { public enum Clipping { None, SoftClip } }

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Transform cachedTransform { get { return transform; } }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state;
}

public class UIButton : UIButtonColor {}
public class UIScrollView : MonoBehaviour { public bool canMoveHorizontally = true, canMoveVertically; }

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 50f;

	// Lays the active children out one under the other.
	public void Reposition()
	{
		int row = 0;
		foreach(Transform child in transform) if(child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * row++, 0);
	}
}

public class TweenScale : MonoBehaviour
{
	public float delay;
	public void PlayForward() { enabled = true; }
	// The stand-in animates no frames, so there is no played part to rewind.
	public void ResetToBeginning() {}
}

public static class SpringPanel
{
	public static void Begin(GameObject go, Vector3 pos, float strength) { go.transform.localPosition = pos; }
}

public static class NGUITools
{
	// Sets the object and everything under it.
	public static void SetActive(GameObject go, bool state)
	{
		if(!go) return;
		go.SetActive(state);
		foreach(Transform child in go.transform) SetActive(child.gameObject, state);
	}

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
	public static void Destroy(UnityEngine.Object obj) { if(obj) UnityEngine.Object.Destroy(obj); }
	public static T AddMissingComponent<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	public static T FindInParents<T>(GameObject go) where T : class
	{
		for(Transform t = go.transform; t != null; t = t.parent) if(t.GetComponent<T>() != null) return t.GetComponent<T>();
		return null;
	}
}

// A scene binding: runs the target's method of that name, public or not, with the parameters converted
// to its parameter types (bool, int, float, string, enums); parameters left out take their defaults.
public class EventDelegate
{
	readonly object target;
	readonly string methodName;
	public object[] parameters = new object[0];

	public EventDelegate(object target, string methodName) { this.target = target; this.methodName = methodName; }

	public object Execute()
	{
		MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.HasDefaultValue) <= parameters.Length && parameters.Length <= m.GetParameters().Length)
			?? throw new MissingMethodException("no such method taking " + parameters.Length + " arguments");
		object[] args = method.GetParameters().Select((p, i) => i < parameters.Length ? Convert(parameters[i], p.ParameterType) : p.DefaultValue).ToArray();
		return method.Invoke(target, args);
	}

	static object Convert(object value, Type type)
	{
		if(value is not string text || type == typeof(string)) return value;
		return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}

// Texts from Resources/Localization.txt (key=text lines) beside the program; an unknown key reads as itself.
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if(texts == null) texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"))
			.Where(line => line.Contains('=')).ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
