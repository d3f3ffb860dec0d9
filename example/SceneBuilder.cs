using System;
using UnityEngine;

/// <summary>
/// The host's part of a scene: Unity scenes are not written, so each scene gets only the objects
/// that every scene of the game has and that the code looks up (the "2D UI" root with its
/// "2D Camera", and the scene's own component with the NetworkActor that ticks the client).
/// </summary>
public static class SceneBuilder
{
	public static void Build(string InSceneName)
	{
		GameObject ui = new GameObject("2D UI");
		GameObject camera = new GameObject("2D Camera");
		camera.transform.parent = ui.transform;
		camera.AddComponent<Camera>();

		Type sceneType = typeof(SceneBase).Assembly.GetType(InSceneName);
		GameObject scene = new GameObject(InSceneName);
		scene.AddComponent<NetworkActor>();
		if (null != sceneType)
		{
			scene.AddComponent(sceneType);
		}
	}
}
