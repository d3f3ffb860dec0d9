/*
 * Top-right item panel with tab toggles and a close button. On enable it plays its slide tween
 * and, once the scene UI is loaded, selects the ETC tab. RefreshTab syncs the toggles and asks the
 * item list panel to reload. Button clicks reach OnClick, which is wired in Awake, and are
 * dispatched by button name.
 */
using UnityEngine;

public class ItemTopRight : UIBase
{
	public enum ItemTab : byte
	{
		ETC = 0,
	}

	TweenPosition	m_TweenPos;

	private ItemTab	m_ItemTab;
	[SerializeField]
	private UIToggle[]	m_Toggles;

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
		m_TweenPos.PlayForward();

		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		m_ItemTab = ItemTab.ETC;
		RefreshTab();
	}

	void OnDisable()
	{
		m_TweenPos.ResetToBeginning();

		if (null == ClassSingleton<GameDocument>.Instance.GetScene() ||
			false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
			return;

		if (UIManager.Instance.GetPopup_ItemDetail() && UIManager.Instance.GetPopup_ItemDetail().IsVisible())
			UIManager.Instance.GetPopup_ItemDetail().Hide();
	}

	void Start()
	{
		m_ItemTab = ItemTab.ETC;
		RefreshTab();
	}

	public void RefreshTab()
	{
		if (null == m_Toggles || 0 >= m_Toggles.Length)
			return;

		for (int i = 0; i < m_Toggles.Length; i++) {
			// Turns every toggle off and runs its onChange handlers, so listeners see the
			// deselection before the chosen tab is set.
			m_Toggles[i].Set(false, true);

			if (EventDelegate.IsValid(m_Toggles[i].onChange))
				EventDelegate.Execute(m_Toggles[i].onChange);
		}

		// m_ItemTab indexes m_Toggles directly, so ETC (0) selects the first toggle.
		m_Toggles[(int)m_ItemTab].Set(true, true);

		if (null == UIManager.Instance.GetItemListPanel() || false == UIManager.Instance.GetItemListPanel().isActiveAndEnabled)
			return;

		UIManager.Instance.GetItemListPanel().ChangeTab();
	}

	void OnClick()
	{
		if (null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}

		Logger.on("[ItemTopRight] OnClick." + UIButton.current.name);

		switch (UIButton.current.name) {
			case "ETCTab":
				m_ItemTab = ItemTab.ETC;
				RefreshTab();
				break;

			// Hides both item panels, closes the inventory and forwards OnClick to the scene.
			case "CloseBtn":
				UIManager.Instance.GetItemTopRight().SetVisible(false);
				UIManager.Instance.GetItemRight().SetVisible(false);

				ClassSingleton<GameDocument>.Instance.GetScene().ShowInventory(false, false);
				ClassSingleton<GameDocument>.Instance.GetScene().SendMessage("OnClick");
				break;
		}
	}

	public ItemGroupOne GetCurTab()
	{
        // Returns ItemGroupOne.Item whatever m_ItemTab holds, so every tab lists the same group.
        return ItemGroupOne.Item;
	}
}
