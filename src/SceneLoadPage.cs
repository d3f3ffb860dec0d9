/*
 * Loading-page scene that sets itself up and tears itself down through SceneBase. Its coroutine
 * starts an asynchronous scene load and waits each frame until the load reports it is done.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class SceneLoadPage : SceneBase
{
	#region UnityBaseFunc

	void Awake()
	{
		Initialize();
	}

	void OnDestroy()
	{
		Destroy();
	}

	#endregion

	#region OverrideBaseFunc

	protected override void InitStub()
	{
	}

	protected override void DestroyStub()
	{
	}

	public override void LoadCompletedUI()
	{
	}

	#endregion

	IEnumerator CoLoadLevelAsync(string InSceneName)
	{
		AsyncOperation asyncLoadLevel = UtilFunc.LoadSceneAsync(InSceneName);
		while (false == asyncLoadLevel.isDone)
			yield return null;

		yield break;
	}
}
