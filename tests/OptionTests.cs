using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
	/// <summary>The option screen with the toggles (on/off pairs share a group), tabs, pages and close button its prefab holds.</summary>
	static OptionPopUpCenter OptionScreen()
	{
		GameObject prefab = Resources.Load<GameObject>("OptionPopUpCenter");
		OptionPopUpCenter option = prefab.GetComponent<OptionPopUpCenter>();
		int[] groups = { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 7, 8, 8, 8 };
		UIToggle[] toggles = groups.Select(g => Child(prefab, "Toggle").AddComponent<UIToggle>()).ToArray();
		for (int i = 0; i < toggles.Length; ++i) toggles[i].group = 9000 + groups[i];
		option.OptionPopupToggle = toggles.Take(15).ToArray();
		option.m_Toggles = toggles.Skip(15).ToArray();
		option.m_OptionInfos = new[] { Child(prefab, "Base"), Child(prefab, "Control"), Child(prefab, "System") };
		return WithButtons<OptionPopUpCenter>(false, "CloseBtn");
	}

	static GameObject Child(GameObject InParent, string InName)
	{
		GameObject go = new GameObject(InName);
		go.transform.SetParent(InParent.transform, false);
		return go;
	}

	static PopUp_Nickname NicknamePopup(string InName)
	{
		LoadScene<SceneLobby>();
		PopUp_Nickname popup = WithButtons<PopUp_Nickname>(false, "Button(Ok)");
		popup.SetUsedItemCode(7001);
		popup.Regist();
		popup.transform.Find("m_Input").GetComponent<UIInput>().value = InName;
		Click(popup, "Button(Ok)");
		return popup;
	}

	[Fact]
	public void OptionsChosenInTheLobbyAreKeptAndScaledByTheControlTable()
	{
		SceneLobby lobby = LoadScene<SceneLobby>();
		OptionPopUpCenter option = OptionScreen();
		UIButton button = new GameObject("Option").AddComponent<UIButton>();
		EventDelegate.Add(button.onClick, new EventDelegate(lobby, "OnClick"));
		button.OnClick();
		Frames();
		Assert.True(option.IsVisible());
		Assert.True(option.OptionPopupToggle[0].value);

		option.OptionPopupToggle[1].value = true;
		option.OptionPopupToggle[14].value = true;
		option.Slider_CameraSensivity.value = 0.7f;
		Click(option, "CloseBtn");
		Assert.False(option.IsVisible());
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.PlayBGMSound));
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsProp.FrameRateHigh));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat(PlayerPrefsProp.CameraSensivity));

		// The next start reads them back; the Controls table turns the slider into the camera's speed.
		typeof(OptionData).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.False(OptionData.Instance.GetPlayBGMSound());
		Assert.Equal(0.05f + 0.2f * 0.7f, OptionData.Instance.GetCameraSensitivity(), 4);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void LanguageSwitchRewritesTheTextsAndIsKept()
	{
		SceneLobby lobby = LoadScene<SceneLobby>();
		GameObject title = Child(lobby.Get2DUI(), "Title");
		title.AddComponent<UILabel>();
		title.AddComponent<LabelControl>().SetText((int)ETextCode.CN_DOWNLOAD_COMPLETED);
		Assert.Equal("다운로드 완료", title.GetComponent<UILabel>().text);

		ClassSingleton<LanguageManager>.Instance.SetLanguageType(LanguageType.en);
		Assert.Equal("Download complete", title.GetComponent<UILabel>().text);

		// The next start keeps English although the device is Korean.
		Object.DestroyImmediate(ClassSingleton<LanguageManager>.Instance.gameObject);
		Assert.Equal("Download complete", Text(ETextCode.CN_DOWNLOAD_COMPLETED));
	}

	[Fact]
	public void NicknameChangeIsSentAndTheReplyRenamesThePlayer()
	{
		PopUp_Nickname popup = NicknamePopup("Zed");
		Nettention.Proud.Message sent = Sent(CtoS.Common.RmiID_ChangeNickName).Single();
		Assert.Equal(7001, Read<int>(sent));
		Assert.Equal("Zed", Read<string>(sent));
		Assert.False(popup.IsVisible());

		Server(StoC.Common.ChangeNickName, "Zed");
		Assert.Equal("Zed", ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetNickname());
	}

	[Fact]
	public void NicknameRefusals()
	{
		NicknamePopup("Z");
		Assert.Empty(Sent(CtoS.Common.RmiID_ChangeNickName));
		Assert.Equal(Text(ETextCode.CN_LOGIN_NICKNAME_LENGTH), Shown());
		Messagebox.Instance.OnOk();

		Server(StoC.Common.ChangeNickNameFail, 172);
		Assert.Equal(Text(ETextCode.CN_NICKNAME_CHANGE_SAME), Shown());
		Messagebox.Instance.OnOk();

		Server(StoC.Common.ChangeNickNameFail, -3);
		Assert.Equal(string.Format(Text(ETextCode.CF1_NICKNAME_CHANGE_FAIL), -3), Shown());
		Assert.Equal("", ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetNickname());
	}
}
