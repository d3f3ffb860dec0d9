/*
 * Button handler for a system message: a click on the button named SystemMessage_FreeOpen opens
 * the web page whose address GlobalValue returns. Clicks on other buttons are only logged.
 */
using UnityEngine;

public class SystemMessage_FreeOpen : UIBase
{
	//--------------------------------------------------------------------------------------------------
	void Awake()
	{
		InitEventDelegate(this, "OnClick");
	}

	//--------------------------------------------------------------------------------------------------
	void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[SceneLobby] OnClick." + UIButton.current.name + "<");

		switch (UIButton.current.name)
		{
			case "SystemMessage_FreeOpen": Application.OpenURL(GlobalValue.GetNaverCafeURL()); break;
		}
	}
}
