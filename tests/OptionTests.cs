/*
 * Drives the option screens the way a player would, through the lobby, inventory and match pause
 * menu, and checks what they save and send. Each test loads a scene, clicks or drags named
 * widgets, and feeds server messages through the GameTest helpers. Saved values are checked in
 * PlayerPrefs, in the outgoing messages, and by reloading singletons so that a simulated next
 * start reads them back.
 */
using System.Linq;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
	/// <summary>The options, as the lobby's option button opens them.</summary>
	static OptionPopUpCenter Options()
	{
		LoadScene<SceneLobby>();
		Click(UIManager.Instance.GetCommonTop(), "Option");
		return UIManager.Instance.GetOptionPopupCenter();
	}

	/// <summary>
	/// Opens the nickname popup by using an item from the inventory, then submits InName.
	/// </summary>
	static void NicknamePopup(string InName)
	{
		LoadScene<SceneLobby>();
		Click(UIManager.Instance.GetMenuLobbyLeft(), "Inven");
		Click(UIManager.Instance.GetInvenTopRight(), "ItemTab");
		// The server grants one item with code 10 so that the list has an item whose use button
		// opens the popup. The same code comes back as the first int of the rename request.
		Server(StoC.Common.AddItem, List(new ShareType.S_ITEM_INFO { nItemCode = 10, nCount = 1 }));
		Click(UIManager.Instance.GetItemListPanel().GetComponentInChildren<ListItem_Item>(), "m_UseBtnObj");
		PopUp_Nickname popup = UIManager.Instance.GetPopUp_Nickname();
		Enter(popup, "m_Input", InName);
		Click(popup, "Button(Ok)");
	}

	[Fact]
	public void OptionsChosenInTheLobbyAreKeptAndScaledByTheControlTable()
	{
		OptionPopUpCenter option = Options();
		Assert.True(option.IsVisible());
		Assert.True(option.OptionPopupToggle[0].value);

		Click(option, "BGMOff");
		Click(option, "FrameRate0");
		option.Slider_CameraSensivity.value = 0.7f;
		Click(option, "CloseBtn");
		Assert.False(option.IsVisible());
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.PlayBGMSound));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.FrameRateHigh));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat(PlayerPrefsProp.CameraSensivity));

		// The next start reads them back; the Controls table turns the slider into the camera's speed.
		typeof(OptionData).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.False(OptionData.Instance.GetPlayBGMSound());
		// The slider value maps linearly: 0.05 + 0.2 × 0.7 = 0.19, compared to 4 decimal places.
		Assert.Equal(0.05f + 0.2f * 0.7f, OptionData.Instance.GetCameraSensitivity(), 4);
		Assert.Equal(KeyCode.RightCurlyBracket, OptionData.Instance.GetKeyCode(PCKeyboard.MicroSensiDn));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void LanguageSwitchRewritesTheTextsAndIsKept()
	{
		OptionPopUpCenter option = Options();
		Click(option, "SystemSettingTab");
		Assert.Equal("Google 연동 안 됨", Label(option, "m_GoogleLabel"));
		Click(option, "EnglishBtn");
		Assert.Equal("Google not linked", Label(option, "m_GoogleLabel"));

		// The next start keeps English although the device is Korean.
		Object.DestroyImmediate(ClassSingleton<LanguageManager>.Instance.gameObject);
		Assert.Equal("Download complete", Text(ETextCode.CN_DOWNLOAD_COMPLETED));
	}

	[Fact]
	public void NicknameChangeIsSentAndTheReplyRenamesThePlayer()
	{
		NicknamePopup("Zed");
		Nettention.Proud.Message sent = Sent(CtoS.Common.RmiID_ChangeNickName).Single();
		// The request carries the item code first and then the new name, in that order.
		Assert.Equal(10, Read<int>(sent));
		Assert.Equal("Zed", Read<string>(sent));
		Assert.False(UIManager.Instance.GetPopUp_Nickname().IsVisible());

		Server(StoC.Common.ChangeNickName, "Zed");
		Assert.Equal("Zed", ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetNickname());
	}

	[Fact]
	public void NicknameRefusals()
	{
		// A one-letter name is refused on the client with the length message, and nothing is sent.
		NicknamePopup("Z");
		Assert.Empty(Sent(CtoS.Common.RmiID_ChangeNickName));
		Assert.Equal(Text(ETextCode.CN_LOGIN_NICKNAME_LENGTH), Shown());
		Click(Messagebox.Instance, "m_OKBtn");

		Server(StoC.Common.ChangeNickNameFail, (int)ShareType.E_S2C_RESULT_TYPE.FAIL_SAME_WORD);
		Assert.Equal(Text(ETextCode.CN_NICKNAME_CHANGE_SAME), Shown());
		Click(Messagebox.Instance, "m_OKBtn");

		// A result code with no specific message falls back to the generic text with the code
		// filled in.
		Server(StoC.Common.ChangeNickNameFail, -3);
		Assert.Equal(string.Format(Text(ETextCode.CF1_NICKNAME_CHANGE_FAIL), -3), Shown());
		// No refusal renames the player, so the nickname stays at its empty start value.
		Assert.Equal("", ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetNickname());
	}

	[Fact]
	public void AControlDraggedAndFadedInTheLayoutScreenIsSavedAndPlacedInTheMatch()
	{
		CultureInfo deviceCulture = CultureInfo.CurrentCulture;
		// With German culture, a culture-sensitive float format would write "0,4" and break the
		// comma-separated layout string. The saved prefix must still read 0.4.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");	// a device that writes 0,4
		OptionPopUpCenter option = Options();
		Click(option, "ControlSettingTab");
		Click(option, "CustomControlBtn");
		OptionPopUpControlCustom layout = UIManager.Instance.GetOptionControlCustom();
		Frames();
		Drag(layout, "m_BtnFire", 40, -20);
		Slide(layout, "OpacitySlider", 0.4f);
		Click(layout, "SaveBtn");
		// The saved position 286,332 is the default 246,352 moved by the drag of 40,-20. It is
		// followed by z and then the opacity.
		Assert.StartsWith("286,332,0,0.4,", PlayerPrefs.GetString(InGameUI.BtnFire));

		// Reset shows the first layout; Cancel goes back to the saved one.
		Click(layout, "ResetBtn");
		// Reset only shows the default layout. The following Cancel proves it was not saved.
		Assert.Equal(new Vector3(246, 352, 0), layout.m_BtnFire.transform.localPosition);
		Click(layout, "CancelBtn");
		Assert.Equal(new Vector3(286, 332, 0), layout.m_BtnFire.transform.localPosition);

		// The match HUD must place the button from the saved string, covering both the position
		// and the alpha.
		BattleMultiTests.Match(1);
		Transform fire = UIManager.Instance.GetHUDFireBR().transform.Find("BtnFire");
		Assert.Equal(new Vector3(286, 332, 0), fire.localPosition);
		Assert.Equal(0.4f, fire.GetComponent<UIPanel>().alpha);
		Assert.Empty(Exceptions);
		CultureInfo.CurrentCulture = deviceCulture;
	}

	[Fact]
	public void TheMatchPauseMenuOpensTheSettingsSavesTheControlLayoutAndSwitchesTheScheme()
	{
		SceneGameSingle scene = LoadScene<SceneGameSingle>();
		Until(() => scene.GetSceneStep() == SceneBase.SceneSteps.KickOff);
		Click(UIManager.Instance.GetHUDMenuTopLeft(), "BtnMenu");
		PopupMenu menu = UIManager.Instance.GetPopupMenu();
		Click(menu, "BtnOption");
		OptionPopUpUserSetting setting = UIManager.Instance.GetOptionPopUpUserSetting();
		Click(setting, "BGMOff");
		Click(setting, "CloseBtn");
		Assert.False(setting.IsVisible());
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.PlayBGMSound));

		Click(menu, "BtnUserSettingSet");
		OptionPopUpControlCustom layout = UIManager.Instance.GetOptionControlCustom();
		Assert.True(layout.IsVisible());
		Click(layout, "SaveBtn");
		// Saving from the match writes a key for each control of the classic scheme.
		Assert.True(new[] { InGameUI.Navigation, InGameUI.BtnPointMove, InGameUI.BtnThrowWeapon }.All(PlayerPrefs.HasKey));
		Click(layout, "CancelBtn");
		Assert.False(layout.IsVisible());

		// The pad scheme shows the move pad and edits its own layout.
		Click(menu, "m_ToggleClassic");
		Assert.True(OptionData.Instance.IsUsePadControl());
		Assert.True(UIManager.Instance.GetHUDMovePad().IsVisible() && !UIManager.Instance.GetHUDMoveToggle().IsVisible());
		Click(menu, "BtnUserSettingSet");
		OptionPopUpControlCustomPad pad = UIManager.Instance.GetOptionControlCustomPad();
		Assert.True(pad.IsVisible());
		Drag(pad, "MovePad", 300, 0);
		Click(pad, "SaveBtn");
		// The pad scheme saves under its own Pad_ keys, separate from the classic layout.
		Assert.True(new[] { InGameUI.Pad_Navigation, InGameUI.Pad_MovePad, InGameUI.Pad_BtnThrowWeapon }.All(PlayerPrefs.HasKey));
		// The move pad saved on the right puts the aiming side on the left.
		Assert.False(OptionData.Instance.GetAimingScreenPad());
		Click(pad, "CancelBtn");
		Assert.False(pad.IsVisible());
		Assert.Empty(Exceptions);
	}
}
