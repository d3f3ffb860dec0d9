using UnityEngine;

/// <summary>
/// Room scene; a click leaves for the room list or the lobby and records this scene as the previous
/// one.
/// </summary>
public class SceneRoom : SceneBase {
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
	
	protected override void Update() {
		base.Update();
	}
	
	/// <summary>
	/// A null message skips both the log line and the comparisons below, which read InMessage.Message.
	/// </summary>
	protected override void OnUIClick(UIMessage InMessage) {
		if(null != InMessage) {
			Logger.on("[SceneLobby] OnUIClick." + InMessage.Message);
		}
	
		if(null == InMessage) {
			return;
		}
		// The start-game button is recognised but does nothing here.
		if("BtnStartGame" == InMessage.Message) {
		} else if("BtnEnterRoomList" == InMessage.Message) {
			DoEnterRoomList();
		} else if("BtnEnterLobby" == InMessage.Message) {
			DoEnterLobby();
		}
	}
	
	void DoEnterRoomList () {
		// The previous scene name is stored before loading, so the next scene can read it.
		ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(name);
		UtilFunc.LoadScene("SceneRoomList");
	}
	void DoEnterLobby () {
		ClassSingleton<GameDocument>.Instance.SetPreviousSceneName(name);
		UtilFunc.LoadScene("SceneLobby");
	}
}
