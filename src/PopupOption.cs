/*
 * An options popup whose only handled button, BtnClose, saves OptionData and then closes the
 * popup.
 */
using UnityEngine;

public class PopupOption : PopupBase
{
	/////////////////////////////////////////////////////////////////////////
	/// Native Functions
	/////////////////////////////////////////////////////////////////////////
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	// Use this for initialization
	void Start()
	{
		// Clicks are routed to OnClick once Start has run.
		InitEventDelegate(this, "OnClick");
	}

	// Update is called once per frame
	void Update()
	{

	}

	/////////////////////////////////////////////////////////////////////////
	/// Member Functions
	/////////////////////////////////////////////////////////////////////////
	public void Hide()
	{
		// Saving on every close through Hide keeps option changes made while the popup was open.
		OptionData.Instance.Save();

		Close();
	}

	private void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[PopupOption] OnClick."+UIButton.current.name);

		switch( UIButton.current.name )
		{
			case "BtnClose": { Hide(); } break;
		}
	}
}
