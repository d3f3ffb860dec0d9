/*
 * Sets up the logo scene: on wake it keeps the app running in the background and the screen always
 * on, then runs the shared scene setup.
 */
using UnityEngine;

public class SceneLogo : SceneBase {
	// script 오브젝트 기반 설정
	void Awake()		
	{
		// Load
		Application.runInBackground = true;			// 백그라운드에서 실행 시켜주는지
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	// 상시 화면 켜기
		
		Initialize();		
	}

	void Start()
	{
	}
	
	protected override void Update() {
		base.Update();		
	}
	void OnDestroy()
	{
		Destroy();
	}
	
	protected override void InitStub() {}
	protected override void DestroyStub() {}
	
	protected override void InitPlugin () {
		base.InitPlugin();	// 부모 처리 포함
		
		// The wait indicator shown here stays up until LoadCompletedUI hides it, then the logo
		// sound plays if the logo menu exists.
		WaitProgress.Instance.Show();
		PermissionPlugin.Instance.InitPermission();
		UtilPlugin.Instance.Initialize();
	}
	
	public override void LoadCompletedUI () {
		WaitProgress.Instance.Hide();
		
		if(UIManager.Instance.GetMenuLogoCenter()) {
			UIManager.Instance.GetMenuLogoCenter().PlayLogoSound();
		}
		
		Logger.on("[SceneLogo] LoadCompletedUI");
	}
}
