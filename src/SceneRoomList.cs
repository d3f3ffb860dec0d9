/*
 * Room-list scene controller: it runs the shared setup on wake and teardown on destroy, and hides
 * the wait indicator once its UI has loaded.
 */
using UnityEngine;

public class SceneRoomList : SceneBase {
	// script 오브젝트 기반 설정
	void Awake()		
	{
		Initialize();
	}
	void OnDestroy()
	{
		Destroy();
	}
	
	protected override void InitStub() {}
	protected override void DestroyStub() {}
	
	public override void LoadCompletedUI () {
		WaitProgress.Instance.Hide();
	}
	
	protected override void OnUIClick(UIMessage InMessage) {
		if(null != InMessage) {
			Logger.on("[SceneLobby] OnUIClick." + InMessage.Message);
		}
	
		// The null check repeats because the logging guard above does not return; only
		// BtnEnterRoom acts.
		if(null != InMessage && "BtnEnterRoom" == InMessage.Message) {
			DoEnterRoom();
		}
	}
	
	void DoEnterRoom () {
		WaitProgress.Instance.Show();
		ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(name);
		UtilFunc.LoadScene("SceneRoom");
	}
}
