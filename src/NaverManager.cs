using UnityEngine;

/// <summary>
/// Buttons for the Naver GLink community and its screenshot share. The GLink SDK lives in the
/// device build; where it does not answer, the buttons only log.
/// </summary>
public class NaverManager : ClassSingleton<NaverManager>
{
	public void OnClickGlinkButton()
	{
		Logger.on("[NaverManager] OnClickGlinkButton : no GLink on this device");
	}

	public void OnClickScreenShotButton()
	{
		Logger.on("[NaverManager] OnClickScreenShotButton : no GLink on this device");
	}
}
