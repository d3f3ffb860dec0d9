using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game the way the engine does: loads the first scene (or the one named on the command
/// line) and runs the player loop frame by frame until the game quits or the frame count is reached.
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
		SceneManager.LoadScene(sceneName);
		for (int i = 0; i < frames && !Application.quitRequested; ++i)
		{
			PlayerLoop.RunFrame();
			if (scene != SceneManager.GetActiveScene().name)
			{
				scene = SceneManager.GetActiveScene().name;
				Console.WriteLine("[Host] frame " + i + ": scene " + scene);
			}
		}
		Console.WriteLine("[Host] stopped at scene " + SceneManager.GetActiveScene().name + (Application.quitRequested ? " (quit)" : ""));
		return 0;
	}
}
