/*
 * A popup that lets the player switch a room between public and private and then apply the change.
 * OnEnable mirrors GameDocument's local room type in the toggles. The toggle handlers write the
 * choice back to GameDocument, with a random password when private. ApplyBtn packs the local game
 * settings into S_ROOM_OPTION, sends them to the server, shows the wait indicator and hides the
 * popup. Room types other than public or private hide the room-type controls.
 */
using UnityEngine;

public class ChangeRoomPopupCenter : UIBase
{
	[SerializeField] private UILabel m_LabelRoomTypeTitle;
	[SerializeField] private UIToggle m_Public;
	[SerializeField] private UIToggle m_Private;
	[SerializeField] private UILabel m_LabelNoRecord;
	[SerializeField] private GameObject m_RoomType;

	void Awake()
	{
		// Routes button clicks to OnClick.
		InitEventDelegate(this, "OnClick");
	}

	void OnDestroy()
	{
		m_LabelRoomTypeTitle = null;
		m_Public = null;
		m_Private = null;
		m_LabelNoRecord = null;
	}

	void OnEnable()
	{
		// Re-shows the controls on every open, because an earlier open with another room type may
		// have hidden them.
		if (null != m_LabelRoomTypeTitle)
		{
			m_LabelRoomTypeTitle.gameObject.SetActive(true);
		}
		if (null != m_Public)
		{
			m_Public.gameObject.SetActive(true);
		}
		if (null != m_Private)
		{
			m_Private.gameObject.SetActive(true);
		}

		if (RoomType.Private == ClassSingleton<GameDocument>.Instance.GetLocalRoomType())
		{
			if (null != m_Public)
			{
				m_Public.Set(false);
			}
			if (null != m_Private)
			{
				m_Private.Set(true);
			}
			if (null != m_LabelNoRecord)
			{
				m_LabelNoRecord.enabled = true;
			}
		}
		else if(RoomType.Public == ClassSingleton<GameDocument>.Instance.GetLocalRoomType())
		{
			if (null != m_Public)
			{
				m_Public.Set(true);
			}
			if (null != m_Private)
			{
				m_Private.Set(false);
			}
			if (null != m_LabelNoRecord)
			{
				m_LabelNoRecord.enabled = false;
			}
		}
		else
		{
			// Any room type other than Private or Public hides the title and both toggles.
			if(null != m_LabelRoomTypeTitle)
			{
				m_LabelRoomTypeTitle.gameObject.SetActive(false);
			}
			if (null != m_Public)
			{
				m_Public.gameObject.SetActive(false);
			}
			if (null != m_Private)
			{
				m_Private.gameObject.SetActive(false);
			}
			if (null != m_LabelNoRecord)
			{
				m_LabelNoRecord.enabled = false;
			}
		}
	}

	private void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[ChangeRoomPopupCenter] OnClick." + UIButton.current.name);

		// Buttons are identified by GameObject name, so renaming them in the scene stops them from
		// being handled.
		switch (UIButton.current.name)
		{
			case "ApplyBtn":
				{
					// A zombie attack room that is not a practice room cannot change options; the
					// player only sees a message.
					if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack) == true && ClassSingleton<GameDocument>.Instance.GetLocalRoomType() != RoomType.Practice)
					{
						Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_NOT_CHANGE_ROOM_OPTION_ZOMBIE_ATTACK));
					}
					else
					{
						ShareType.S_ROOM_OPTION sRoomOption = new ShareType.S_ROOM_OPTION();
						// The match type is derived from the current local game type.
						sRoomOption.eMatchType = GlobalValue.GetMatchTypeByGameType(ClassSingleton<GameDocument>.Instance.GetLocalGameType());
						sRoomOption.nMapIndex = ClassSingleton<GameDocument>.Instance.GetLocalMapIndex();
						sRoomOption.bIntrusion = ClassSingleton<GameDocument>.Instance.GetLocalIntrusion();
						sRoomOption.bTeamBalance = ClassSingleton<GameDocument>.Instance.GetLocalTeamBalance();
						sRoomOption.byType = (byte)ClassSingleton<GameDocument>.Instance.GetLocalRoomType();
						// Empty for public rooms; for private rooms it is the four-digit value set
						// by OnChangeRoomType.
						sRoomOption.strPassword = ClassSingleton<GameDocument>.Instance.GetLocalPassword();
						NetworkClient.Instance.GetProxy().ChangeRoomOption(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, sRoomOption);
						WaitProgress.Instance.Show();

						UIManager.Instance.GetChangeRoomPopupCenter().SetVisible(false);
					}
				}
				break;

			case "CloseBtn":
				{
					UIManager.Instance.GetChangeRoomPopupCenter().SetVisible(false);
				}
				break;
		}
	}

	public void OnChangeRoomType()
	{
		// Relies on Unity's object-to-bool conversion, which is false for a null or destroyed
		// toggle.
		if (false == UIToggle.current)
		{
			return;
		}
		// Acts only on the toggle being turned on, so the partner toggle turning off does nothing.
		if (UIToggle.current.value == true)
		{
			if (UIToggle.current.name == "Private")
			{
				ClassSingleton<GameDocument>.Instance.SetLocalRoomType(RoomType.Private);
				// Random.Range with int arguments excludes the upper bound, so the password is
				// 1000 to 9998 and always four digits.
				ClassSingleton<GameDocument>.Instance.SetLocalPassword(Random.Range(1000, 9999).ToString());
				if (null != m_LabelNoRecord)
				{
					m_LabelNoRecord.enabled = true;
				}
			}
			else
			{
				ClassSingleton<GameDocument>.Instance.SetLocalRoomType(RoomType.Public);
				ClassSingleton<GameDocument>.Instance.SetLocalPassword(string.Empty);
				if (null != m_LabelNoRecord)
				{
					m_LabelNoRecord.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Shows the room-type group again, which OnToggleZombieAttack hides.
	/// </summary>
	public void OnToggleDeathMatch()
	{
		if (false == UIToggle.current)
		{
			return;
		}
		if (UIToggle.current.value == true)
		{
			if (null != m_RoomType)
			{
				m_RoomType.SetActive(true);
			}
		}
	}

	public void OnToggleRoundMatch()
	{
		if (false == UIToggle.current)
		{
			return;
		}
		if (UIToggle.current.value == true)
		{
			if (null != m_RoomType)
			{
				m_RoomType.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the room-type group and the no-record label while zombie attack is selected.
	/// </summary>
	public void OnToggleZombieAttack()
	{
		if (false == UIToggle.current)
		{
			return;
		}
		if (UIToggle.current.value == true)
		{
			if (null != m_RoomType)
			{
				m_RoomType.SetActive(false);
			}
			m_LabelNoRecord.enabled = false;
		}
	}
}
