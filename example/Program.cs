using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game the way the engine does: loads the first scene (or the one named on the command
/// line) and runs the player loop frame by frame until the game quits or the frame count is reached.
/// Each line typed on standard input names a button: between frames the host touches the first active
/// UIButton of that name, as the engine hands a touch to NGUI.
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
		for (int i = 0; i < frames && !Application.quitRequested; ++i)
		{
			for (string button; typed.TryDequeue(out button);)
			{
				Touch(button, i);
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

	/// <summary>A touch on the first active button of this name: NGUI sets UIButton.current and fires its onClick.</summary>
	static void Touch(string InName, int InFrame)
	{
		foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
		{
			foreach (UIButton button in go.GetComponentsInChildren<UIButton>())
			{
				if (button.name == InName && button.isActiveAndEnabled)
				{
					try { button.OnClick(); }
					catch (Exception e) { Debug.LogException(e); }
					return;
				}
			}
		}
		Console.WriteLine("[Host] frame " + InFrame + ": no active button " + InName);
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
