using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game the way the engine does: loads the first scene (or the one named on the command
/// line) and runs the player loop at 60 frames a second until the game quits or the frame count is reached.
/// Each line typed on standard input names an object, or the end of its path ("ChattingPopup/DetailBtn"):
/// between frames the host taps the first active one as NGUI's camera does (press, release, click);
/// "NAME down" and "NAME up" send the press or the release alone, "NAME drag X Y" drags it by (X, Y),
/// and "NAME: text" types the text into that UIInput and presses Enter ("NAME: 0.4" sets a UISlider).
/// Usage: dotnet run --project example [SceneName] [frames]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string sceneName = 0 < args.Length ? args[0] : "SceneLogo";
		int frames = 1 < args.Length ? int.Parse(args[1]) : 600;

		SceneManager.sceneBuilder = SceneBuilder.Build;
		string scene = string.Empty;
		HashSet<GameObject> seen = new HashSet<GameObject>();
		SceneBase loaded = null;
		HashSet<UIBase> shown = new HashSet<UIBase>();
		SceneManager.LoadScene(sceneName);
		// Standard input is read on its own thread, so the player loop never waits for it.
		ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => { for (string line; null != (line = Console.In.ReadLine());) typed.Enqueue(line.Trim()); });
		reader.IsBackground = true;
		reader.Start();
		Stopwatch watch = Stopwatch.StartNew();
		for (int i = 0; i < frames && !Application.quitRequested; ++i)
		{
			// The engine's frame pacing: a frame every 1/60 s of real time.
			int wait = (int)(i * 1000L / 60 - watch.ElapsedMilliseconds);
			if (0 < wait)
			{
				Thread.Sleep(wait);
			}
			for (string line; typed.TryDequeue(out line);)
			{
				Type(line, i);
			}
			PlayerLoop.RunFrame();
			if (scene != SceneManager.GetActiveScene().name)
			{
				scene = SceneManager.GetActiveScene().name;
				Console.WriteLine("[Host] frame " + i + ": scene " + scene);
			}
			// What the game's own code brought up this frame: its managers, plugins and screens.
			foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				if (seen.Add(go))
				{
					Console.WriteLine("[Host] frame " + i + ": " + go.name + (go.activeSelf ? "" : " (hidden)") + Children<MonoBehaviour>(go));
				}
			}
			SceneBase current = GameObject.FindObjectOfType<SceneBase>();
			if (null != current && current.isLoadedUI && loaded != current)
			{
				loaded = current;
				Console.WriteLine("[Host] frame " + i + ": " + current.name + " UI loaded" + Children<UIBase>(current.Get2DUI()));
			}
			// The screens that came into view this frame, as a player would see them (a message with its text).
			HashSet<UIBase> visible = new HashSet<UIBase>();
			foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				visible.UnionWith(go.GetComponentsInChildren<UIBase>());
			}
			foreach (UIBase ui in visible)
			{
				if (!shown.Contains(ui) && !(ui is SceneBase))
				{
					UILabel message = ui is Messagebox ? ui.transform.Find("m_Message")?.GetComponent<UILabel>() : null;
					Console.WriteLine("[Host] frame " + i + ": shows " + ui.GetType().Name + (null != message ? ": " + message.text : ""));
				}
			}
			shown = visible;
		}
		Console.WriteLine("[Host] stopped at scene " + SceneManager.GetActiveScene().name + (Application.quitRequested ? " (quit)" : ""));
		return 0;
	}

	/// <summary>A typed line: "NAME", "NAME down", "NAME up", "NAME drag X Y" or "NAME: text" (a slider's value).</summary>
	static void Type(string InLine, int InFrame)
	{
		int colon = InLine.IndexOf(": ");
		int drag = 0 > colon ? InLine.LastIndexOf(" drag ") : -1;
		bool? pressed = InLine.EndsWith(" down") ? true : InLine.EndsWith(" up") ? false : (bool?)null;
		string path = 0 < colon ? InLine.Substring(0, colon) : 0 < drag ? InLine.Substring(0, drag) : null != pressed ? InLine.Substring(0, InLine.LastIndexOf(' ')) : InLine;
		GameObject go = Reach(path);
		UIInput input = null != go && 0 < colon ? go.GetComponent<UIInput>() : null;
		UIProgressBar slider = null != go && 0 < colon ? go.GetComponent<UIProgressBar>() : null;
		if (null == go || (0 < colon && null == input && null == slider))
		{
			Console.WriteLine("[Host] frame " + InFrame + ": no active " + (0 < colon ? "input " : "object ") + path);
		}
		else if (null != input)
		{
			Enter(input, InLine.Substring(colon + 2));
		}
		else if (null != slider)
		{
			slider.value = float.Parse(InLine.Substring(colon + 2), CultureInfo.InvariantCulture);
		}
		else if (0 < drag)
		{
			string[] delta = InLine.Substring(drag + 6).Split(' ');
			Drag(go, new Vector2(float.Parse(delta[0], CultureInfo.InvariantCulture), float.Parse(delta[1], CultureInfo.InvariantCulture)));
		}
		else
		{
			Tap(go, pressed);
		}
	}

	/// <summary>The first active object of the scene (or under InUnder) whose path ends with this one, that a touch can hit (no collider, or an enabled one).</summary>
	public static GameObject Reach(string InPath, GameObject InUnder = null)
	{
		foreach (GameObject root in null != InUnder ? new[] { InUnder } : SceneManager.GetActiveScene().GetRootGameObjects())
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				Collider collider = t.GetComponent<Collider>();
				if (("/" + Path(t)).EndsWith("/" + InPath) && (null == collider || collider.enabled))
				{
					return t.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>What NGUI's camera sends the touched object: OnPress(true), OnPress(false), then OnClick (or, held, only the press or the release).</summary>
	public static void Tap(GameObject InObject, bool? InPressed = null)
	{
		if (false != InPressed)
		{
			InObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		if (true != InPressed)
		{
			InObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
		if (null == InPressed)
		{
			InObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>What NGUI's camera sends an object dragged by InDelta: the press, OnDragStart, OnDrag, OnDragEnd, then the release (a drag is no click).</summary>
	public static void Drag(GameObject InObject, Vector2 InDelta)
	{
		InObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		InObject.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		InObject.SendMessage("OnDrag", InDelta, SendMessageOptions.DontRequireReceiver);
		InObject.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
		InObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Text typed into a selected input, then Enter, which submits it (its onSubmit runs).</summary>
	public static void Enter(UIInput InInput, string InText)
	{
		InInput.isSelected = true;
		InInput.value = InText;
		InInput.Submit();
	}

	static string Path(Transform InObject)
	{
		return null == InObject.parent ? InObject.name : Path(InObject.parent) + "/" + InObject.name;
	}

	static string Children<T>(GameObject InObject) where T : Component
	{
		List<string> names = new List<string>();
		foreach (Component c in InObject.GetComponentsInChildren<T>(true))
		{
			names.Add(c.GetType().Name);
		}
		return 0 < names.Count ? " [" + string.Join(", ", names) + "]" : "";
	}
}
