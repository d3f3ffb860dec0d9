/*
 * An in-game menu popup. Show stores a close callback and registers the popup. Open fixes which
 * buttons are visible and syncs the two control-scheme toggles with OptionData's pad setting.
 * Clicks dispatch by button name: resume or a tap on the mask closes the menu, the settings
 * buttons open other UI, and exit either loads the login scene or asks the server to return to the
 * room. The toggle handlers switch between the basic scheme (toggle HUD) and the classic scheme
 * (pad HUD), then save, reposition the multiplayer menu and reapply the aiming screen.
 */
using UnityEngine;

using Nettention.Proud;

public class PopupMenu : PopupBase
{
	[SerializeField] private UnityEngine.GameObject	m_BtnUserSettingObj;
	[SerializeField] private UnityEngine.GameObject	m_BtnKeyboardObj;
	[SerializeField] private UIToggle				m_ToggleBasic;
	[SerializeField] private UIToggle				m_ToggleClassic;

	private System.Action m_CloseFunc;

	/////////////////////////////////////////////////////////////////////////
	/// Native Functions
	/////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		InitEventDelegate(this, "OnClick");
	}

	protected override void OnDestroy()
	{
		m_ToggleBasic = null;
		m_ToggleClassic = null;
		m_CloseFunc = null;

		base.OnDestroy();
	}

	/////////////////////////////////////////////////////////////////////////
	/// Member Functions
	/////////////////////////////////////////////////////////////////////////
	public void Show(System.Action InCallbackFunc)
	{
		// Stored before registering, so Hide can invoke it when the menu closes.
		m_CloseFunc = InCallbackFunc;
		Regist(false, false);
	}

	protected override void Open()
	{
		base.Open();

		// On every open, the user-setting button is shown and the keyboard button is hidden.
		if (null != m_BtnUserSettingObj)
		{
			m_BtnUserSettingObj.SetActive(true);
		}

		if (null != m_BtnKeyboardObj)
		{
			m_BtnKeyboardObj.SetActive(false);
		}

		if (OptionData.Instance.IsUsePadControl())
		{
			if (null != m_ToggleBasic)
			{
				m_ToggleBasic.value = false;
			}
			if (null != m_ToggleClassic)
			{
				m_ToggleClassic.value = true;
			}
		}
		else
		{
			if (null != m_ToggleClassic)
			{
				m_ToggleClassic.value = false;
			}
			if (null != m_ToggleBasic)
			{
				m_ToggleBasic.value = true;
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

		Logger.on("[PopupMenu] OnClick." + UIButton.current.name);

		switch (UIButton.current.name)
		{
			case "Sprite(Mask)":
				{
					// A tap on the mask closes the menu unless the user-setting popup is visible
					// on top, in which case the tap is ignored.
					if (UIManager.Instance.GetOptionPopUpUserSetting() == true && UIManager.Instance.GetOptionPopUpUserSetting().IsVisible() == true)
					{
						break;
					}

					Hide();
				}
				break;

			case "BtnResume":
				{
					Hide();
				}
				break;

			case "BtnUserSettingSet":
				{
					// Which customisation screen opens follows the current control scheme.
					if (OptionData.Instance.IsUsePadControl() == true)
					{
						if (UIManager.Instance.GetOptionControlCustomPad() == true)
						{
							UIManager.Instance.GetOptionControlCustomPad().SetVisible(true);
						}
					}
					else
					{
						if (UIManager.Instance.GetOptionControlCustom() == true)
						{
							UIManager.Instance.GetOptionControlCustom().SetVisible(true);
						}
					}
				}
				break;

			case "BtnKeyboardSetting":
				{
					if (UIManager.Instance.GetPC_KeyboardInGame() == true)
					{
						UIManager.Instance.GetPC_KeyboardInGame().SetVisible(true);
					}
				}
				break;

			case "BtnOption":
				{
					if (UIManager.Instance.GetOptionPopUpUserSetting() == true)
					{
						UIManager.Instance.GetOptionPopUpUserSetting().Show();
					}
				}
				break;

			case "BtnExit":
				{
					// Single play releases cached objects and loads the login scene directly, with
					// no server request.
					if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.Single) == true)
					{
						CachedManager.Instance.ReleaseAll();
						UtilFunc.LoadScene("SceneLogin2");
					}
					else
					{
						// In private and practice rooms, zombie attack asks for confirmation while
						// other modes leave at once; any other room type always asks.
						if (ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Private || ClassSingleton<GameDocument>.Instance.GetLocalRoomType() == RoomType.Practice)
						{
							if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack) == true)
							{
								Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_EXIT_IN_ZOMBIE), CallbackExitOkay);
							}
							else
							{
								CallbackExitOkay();
							}
						}
						else
						{
							Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_EXIT_IN_GAME), CallbackExitOkay);
						}
					}
				}
				break;
		}
	}

	private void CallbackExitOkay()
	{
		// Does nothing without a proxy; the caches are released before the return request is sent.
		if (NetworkClient.Instance.GetProxy() != null)
		{
			CachedManager.Instance.ReleaseAll();
			if (ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack) == true)
			{
				CachedZombieManager.Instance.ReleaseAll();
			}

			NetworkClient.Instance.GetProxy().ReturnRoom(HostID.HostID_Server, RmiContext.SecureReliableSend);
			WaitProgress.Instance.Show();
		}
	}

	public void Hide()
	{
		// Runs the caller's callback first, then closes the popup.
		if (m_CloseFunc != null)
		{
			m_CloseFunc.Invoke();
		}

		Close();
	}

	public void OnToggleBasic()
	{
		if (null == UIToggle.current)
		{
			return;
		}
		// Acts only when this toggle turns on; the partner toggle turning off triggers nothing.
		if (UIToggle.current.value == true)
		{
			// The basic scheme means pad control is off, and the choice is saved at once.
			OptionData.Instance.SetUsePadControl(false);
			OptionData.Instance.Save();

			if (UIManager.Instance.GetHUDMoveToggle() == true)
			{
				UIManager.Instance.GetHUDMoveToggle().ReleaseCheck();
				UIManager.Instance.GetHUDMoveToggle().SetVisible(true);
			}

			if (UIManager.Instance.GetHUDMovePad() == true)
			{
				UIManager.Instance.GetHUDMovePad().SetVisible(false);
			}

			if (UIManager.Instance.GetOptionControlCustom() == true)
			{
				UIManager.Instance.GetOptionControlCustom().InitAll();
			}

			// The multiplayer menu is repositioned only when the current scene is SceneGameMulti.
			if (null != ClassSingleton<GameDocument>.Instance.GetScene() && ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti)
			{
				UIManager.Instance.GetMenuGameMulti().SetPositionAll();
			}

			Player Self = ClassSingleton<GameDocument>.Instance.GetPlayer();
			if (null != Self)
			{
				// Each scheme keeps its own aiming screen setting: GetAimingScreen here,
				// GetAimingScreenPad for classic.
				Self.SetAimingScreen(OptionData.Instance.GetAimingScreen());
			}

			// Pad sprint is reset to off whenever the scheme changes.
			ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
		}
	}

	public void OnToggleClassic()
	{
		if (null == UIToggle.current)
		{
			return;
		}
		// Mirrors OnToggleBasic for the pad scheme: the pad HUD is shown, the toggle HUD is hidden
		// and the pad customisation is reset.
		if (UIToggle.current.value == true)
		{
			OptionData.Instance.SetUsePadControl(true);
			OptionData.Instance.Save();

			if (UIManager.Instance.GetHUDMoveToggle() == true)
			{
				UIManager.Instance.GetHUDMoveToggle().ReleaseCheck();
				UIManager.Instance.GetHUDMoveToggle().SetVisible(false);
			}

			if (UIManager.Instance.GetHUDMovePad() == true)
			{
				UIManager.Instance.GetHUDMovePad().SetVisible(true);
			}

			if (UIManager.Instance.GetOptionControlCustomPad() == true)
			{
				UIManager.Instance.GetOptionControlCustomPad().InitAll();
			}

			if (null != ClassSingleton<GameDocument>.Instance.GetScene() && ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti)
			{
				UIManager.Instance.GetMenuGameMulti().SetPositionAll();
			}

			Player Self = ClassSingleton<GameDocument>.Instance.GetPlayer();
			if (null != Self)
			{
				Self.SetAimingScreen(OptionData.Instance.GetAimingScreenPad());
			}

			ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
		}
	}
}
