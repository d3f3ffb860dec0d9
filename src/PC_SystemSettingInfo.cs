/*
 * Drives a settings panel with five tabs, each pairing a toggle in m_Toggles with a content object
 * in m_SystemObjs at the index given by SystemOptionTab. Button clicks arrive in OnClick, which
 * either changes m_OptionTab and calls RefreshTab, switches language, opens a tutorial overlay, or
 * drops the connection and returns to the logo scene. On enable it resets to the Account tab, asks
 * the plugin for the bundle version through two callbacks, loads the credit text for the current
 * language and shows the saved region.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Text;

public class PC_SystemSettingInfo : UIBase {
	/// <summary>
	/// Values are used directly as indices into m_Toggles and m_SystemObjs, so both arrays must
	/// follow this order and hold an entry for every tab that can be selected.
	/// </summary>
	enum SystemOptionTab {
		Account		= 0,
		Coupon		= 1,
		Tutorial	= 2,
		Customer	= 3,
		Credit		= 4,
	}

	public UIToggle[]				m_Toggles;
	public GameObject[]				m_SystemObjs;
	SystemOptionTab					m_OptionTab;
	string							m_ID;

	[SerializeField]
	GameObject						m_TutorialKeyboard;

	[SerializeField]
	GameObject						m_TutorialMouse;

	[SerializeField]
	UILabel							m_LabelVersion;

	[SerializeField]
	UILabel							m_LabelCredit;

	[SerializeField]
	UILabel							m_LabelRegion;

	string							m_AuthCode = string.Empty;

	void Awake() {
		InitEventDelegate(this, "OnClick");
	}

	void OnDestroy() {
		Util.DestroyArray(ref m_Toggles);
		Util.DestroyArray(ref m_SystemObjs);
		m_LabelVersion = null;
		m_LabelRegion = null;
	}

	void OnEnable() {
		// Nothing is reset until the scene reports its UI as loaded; Start covers the first
		// showing in that case.
		if (	null == ClassSingleton<GameDocument>.Instance.GetScene() ||
				false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI
		) {
			return;
		}

		m_OptionTab = SystemOptionTab.Account;
		RefreshTab();

		// The callbacks are set before GetBundleVersion so the answer has a handler when it
		// arrives.
		UtilPlugin.Instance.callbackEvent.delegateBundleVersion = OnBundleVersion;
		UtilPlugin.Instance.callbackEvent.delegateBundleVersionCode = OnBundleVersionCode;
		UtilPlugin.Instance.GetBundleVersion();

		SetLabelCredit();

		// An empty saved region leaves the label's current text in place.
		string	region = PlayerPrefs.GetString(PlayerPrefsProp.Region, string.Empty);
		if (null != m_LabelRegion && false == string.IsNullOrEmpty(region)) {
			m_LabelRegion.text = region;
		}
	}

	void OnBundleVersion(string InVersion) {
		if (null != m_LabelVersion) {
			// The version is stored in GameDocument only when the label exists.
			ClassSingleton<GameDocument>.Instance.Version = InVersion;
			m_LabelVersion.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_VERSION), InVersion);
		}
	}

	void OnBundleVersionCode(string InVersionCode) {
		ClassSingleton<GameDocument>.Instance.VersionCode = InVersionCode;
	}

	void SetLabelCredit() {
		if (null == m_LabelCredit) {
			return;
		}

		// If the language string is en, this loads Resources/Scripts/Credit_en; a missing asset
		// leaves the label unchanged.
		string		path = "Scripts/Credit_" + ClassSingleton<LanguageManager>.Instance.GetLanguageTypeString();
		TextAsset	creditText = Resources.Load<TextAsset>(path);
		if (null != creditText) {
			Encoding	encoding = Encoding.Default;
			string		text = encoding.GetString(creditText.bytes);
			m_LabelCredit.text = text;

			// The collider's height follows the printed text height while x and z stay, so it
			// matches the length of the loaded credits.
			BoxCollider	boxCollider = m_LabelCredit.gameObject.GetComponent<BoxCollider>();
			if (null != boxCollider) {
				Vector3	size = boxCollider.size;
				size.y = m_LabelCredit.printedSize.y;
				boxCollider.size = size;
			}
		}
	}

	void Start() {
		// Repeats the reset from OnEnable so the first showing still lands on the Account tab when
		// OnEnable returned early.
		m_OptionTab = SystemOptionTab.Account;
		RefreshTab();
	}

	public override void RefreshLabel() {
	}

	void RefreshTab() {
		// m_SystemObjs is indexed with the same i, so it needs at least as many entries as
		// m_Toggles.
		for (int i = 0; i < m_Toggles.Length; i++) {
			m_Toggles[i].Set(false, true);
			m_SystemObjs[i].SetActive(false);
			// Each toggle's onChange is run after it is turned off, so listeners see every
			// deselection.
			if (true == EventDelegate.IsValid(m_Toggles[i].onChange)) {
				EventDelegate.Execute(m_Toggles[i].onChange);
			}
		}

		// The selected tab is turned on last, after all the others were cleared.
		m_Toggles[(int)m_OptionTab].Set(true, true);
		m_SystemObjs[(int)m_OptionTab].SetActive(true);
	}

	void OnClick() {
		if (null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}
		Logger.on("[SystemSettingInfo] OnClick." + UIButton.current.name);
		switch (UIButton.current.name) {
			case "OptionTab":
				m_OptionTab = SystemOptionTab.Account;
				RefreshTab();
				break;
			case "CouponTab":
				m_OptionTab = SystemOptionTab.Coupon;
				RefreshTab();
				break;
			case "TutorialTab":
				m_OptionTab = SystemOptionTab.Tutorial;
				RefreshTab();
				break;
			case "ServiceTab":
				m_OptionTab = SystemOptionTab.Customer;
				RefreshTab();
				break;
			case "CreditTab":
				m_OptionTab = SystemOptionTab.Credit;
				RefreshTab();
				// Credits are reloaded here so a language picked with KoreaBtn or EnglishBtn after
				// enabling is reflected.
				SetLabelCredit();
				break;
			case "KoreaBtn":
				ClassSingleton<LanguageManager>.Instance.SetLanguageType(LanguageType.ko);
				break;
			case "EnglishBtn":
				ClassSingleton<LanguageManager>.Instance.SetLanguageType(LanguageType.en);
				break;
			case "ServerChoice":
				NetworkClient.Instance.DisconnectServer();
				PlayerPrefs.SetString(PlayerPrefsProp.Region, string.Empty);
				UtilFunc.LoadScene("SceneLogo");
				break;
			case "KeyboardInfoBtn":
				if (null != m_TutorialKeyboard) {
					m_TutorialKeyboard.SetActive(true);
				}
				break;
			case "MouseInfoBtn":
				if (null != m_TutorialMouse) {
					m_TutorialMouse.SetActive(true);
				}
				break;
			case "BtnGoService":
				break;
		}
	}

	void SetWaitUI(bool bShow) {
		if (true == bShow) {
			WaitProgress.Instance.Show(120f, OnDisconnect);
		}
		else {
			WaitProgress.Instance.Hide();
		}
	}

	public void OnDisconnect() {
		Nettention.Proud.NetClient	client = NetworkClient.Instance.GetClient();
		// The leave handler is cleared before disconnecting so this disconnect doesn't run it.
		client.LeaveServerHandler = null;
		NetworkClient.Instance.DisconnectServer();
		SceneManager.LoadScene("SceneLogo");
	}

	/// <summary>
	/// Closes the keyboard overlay opened by KeyboardInfoBtn; a missing overlay is ignored.
	/// </summary>
	public void OnTutorialKeyboard() {
		if (null != m_TutorialKeyboard) {
			m_TutorialKeyboard.SetActive(false);
		}
	}

	/// <summary>
	/// Closes the mouse overlay opened by MouseInfoBtn; a missing overlay is ignored.
	/// </summary>
	public void OnTutorialMouse() {
		if (null != m_TutorialMouse) {
			m_TutorialMouse.SetActive(false);
		}
	}
};
