using UnityEngine;

/// <summary>
/// Tab strip above the weapon list (main, sub, melee, throw); the current tab picks the item group
/// the list shows and the toggle to check.
/// </summary>
public class WeaponTopRight : UIBase
{
	private enum WeaponTab
	{
		Main, Sub, Melee, Throw,
	}

	private static readonly ItemGroupOne[] c_Groups = { ItemGroupOne.WeaponMain, ItemGroupOne.WeaponSub, ItemGroupOne.WeaponMelee, ItemGroupOne.WeaponThrow };

	private TweenPosition m_TweenPos;
	private WeaponTab m_WeaponTab;
	[SerializeField]
	private UIToggle[] m_Toggles;

	void Awake()
	{
		m_TweenPos = GetComponent<TweenPosition>();

		InitEventDelegate(this, "OnClick");
	}

	void OnDestroy()
	{
		m_TweenPos = null;

		Util.DestroyArray<UIToggle>(ref m_Toggles);
	}

	void OnEnable()
	{
		if (null != m_TweenPos)
			m_TweenPos.PlayForward();

		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		m_WeaponTab = WeaponTab.Main;
		RefreshTab();
	}

	/// <summary>
	/// Closing the tabs also closes an open weapon detail popup.
	/// </summary>
	void OnDisable()
	{
		if (null != m_TweenPos)
			m_TweenPos.ResetToBeginning();

		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		if (UIManager.Instance.GetPopup_WeaponDetail() && UIManager.Instance.GetPopup_WeaponDetail().IsVisible())
			UIManager.Instance.GetPopup_WeaponDetail().Hide();
	}

	void Start()
	{
		m_WeaponTab = WeaponTab.Main;
		RefreshTab();
	}

	/// <summary>
	/// Unchecks every toggle and fires its handlers, checks the current one, then refills the
	/// weapon list that is showing (lobby or in game).
	/// </summary>
	private void RefreshTab()
	{
		if (null != m_Toggles && (int)m_WeaponTab < m_Toggles.Length)
		{
			for (int i = 0; i < m_Toggles.Length; i++)
			{
				m_Toggles[i].Set(false, true);

				if (EventDelegate.IsValid(m_Toggles[i].onChange))
					EventDelegate.Execute(m_Toggles[i].onChange);
			}

			m_Toggles[(int)m_WeaponTab].Set(true, true);
		}

		if (null != UIManager.Instance.GetWeaponListPanel() && UIManager.Instance.GetWeaponListPanel().isActiveAndEnabled)
			UIManager.Instance.GetWeaponListPanel().ChangeTab();

		if (null != UIManager.Instance.GetWeaponListPanel_InGame() && UIManager.Instance.GetWeaponListPanel_InGame().isActiveAndEnabled)
			UIManager.Instance.GetWeaponListPanel_InGame().ChangeTab();
	}

	void OnClick()
	{
		if (null == UIButton.current)
		{
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[WeaponTopRight] OnClick." + UIButton.current.name);

		switch (UIButton.current.name)
		{
			case "MainTab":
				m_WeaponTab = WeaponTab.Main;
				RefreshTab();
				break;
			case "SubTab":
				m_WeaponTab = WeaponTab.Sub;
				RefreshTab();
				break;
			case "MeleeTab":
				m_WeaponTab = WeaponTab.Melee;
				RefreshTab();
				break;
			case "ThrowTab":
				m_WeaponTab = WeaponTab.Throw;
				RefreshTab();
				break;

			// Hides both weapon panels, then forwards the click to the scene object.
			case "CloseBtn":
				SetVisible(false);
				if (null != UIManager.Instance.GetWeaponRight())
					UIManager.Instance.GetWeaponRight().SetVisible(false);

				ClassSingleton<GameDocument>.Instance.GetScene().ShowInventory(false, false);
				ClassSingleton<GameDocument>.Instance.GetScene().SendMessage("OnClick");
				break;
		}
	}

	public ItemGroupOne GetCurTab()
	{
		return c_Groups[(int)m_WeaponTab];
	}
}
