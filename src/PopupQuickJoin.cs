/*
 * A quick-join popup. The close button or a tap on the background mask closes it. The two match
 * buttons send a quick-join request to the server for death match or round match and show the wait
 * indicator. Open arranges the mask sprite before running the base open.
 */
using UnityEngine;

public class PopupQuickJoin : PopupBase
{
	[SerializeField] private UISprite	m_SpriteMask;

	/////////////////////////////////////////////////////////////////////////
	/// Native Functions
	/////////////////////////////////////////////////////////////////////////
	void Start()
	{
		InitEventDelegate(this, "OnClick");
	}

	void Update()
	{

	}

	/////////////////////////////////////////////////////////////////////////
	/// Member Functions
	/////////////////////////////////////////////////////////////////////////
	protected override void Open()
	{
		Util.ArrangeBackground(m_SpriteMask);
		base.Open();
	}

	protected override void OnDestroy()
	{
		m_SpriteMask = null;
		base.OnDestroy();
	}

	public void Hide()
	{
		Close();
	}

	private void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[PopupQuickJoin] OnClick." + UIButton.current.name);
		switch (UIButton.current.name)
		{
			case "BtnClose":
			// A tap on the mask behind the popup closes it, just like the close button.
			case "Sprite(Mask)":
				{
					Close();
				}
				break;

			case "DeathMatch":
				{
					// The popup stays open after sending; only the wait indicator is shown.
					NetworkClient.Instance.GetProxy().QuickJoinRoom(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, ShareType.E_MATCH_TYPE.E_DEATH_MATCH);
					WaitProgress.Instance.Show();
				}
				break;

			case "RoundMatch":
				{
					NetworkClient.Instance.GetProxy().QuickJoinRoom(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, ShareType.E_MATCH_TYPE.E_ROUND_MATCH);
					WaitProgress.Instance.Show();
				}
				break;
		}
	}
}
