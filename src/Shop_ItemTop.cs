/*
 * Runs the item shop's tab bar. Awake sends button clicks to OnClick, which maps the button name
 * to a tab and calls RefreshTab. RefreshTab unchecks every toggle and fires its onChange, checks
 * the current tab's toggle, then shows the item center and calls its ChangeTab. OnEnable goes back
 * to ETC, but only when an item center exists.
 */
using UnityEngine;

public class Shop_ItemTop : UIBase
{
    enum ShopItemTab : byte
    {
        ETC,        // 기타
    }
    ShopItemTab        m_ShopItemTab;

    [SerializeField]
    private UIToggle[]    m_Toggles;

    // Use this for initialization
    void Awake()
    {
        InitEventDelegate(this, "OnClick");
    }
    void OnDestroy()
    {
        Util.DestroyArray<UIToggle>(ref m_Toggles);
    }
    void OnEnable()
    {
        if (null == UIManager.Instance.GetShopItemCenter())
            return;

        m_ShopItemTab = ShopItemTab.ETC;

        RefreshTab();
    }

    public void RefreshTab()
    {
        for ( int i = 0; i < m_Toggles.Length; ++i )
        {
            m_Toggles[i].Set( false, true );

            if ( EventDelegate.IsValid( m_Toggles[i].onChange ) )
                EventDelegate.Execute( m_Toggles[i].onChange );
        }
        // The enum value is the array index, so ETC (0) checks m_Toggles[0].
        m_Toggles[(byte)m_ShopItemTab].Set(true, true);

        if ( null != UIManager.Instance.GetShopItemCenter() )
            UIManager.Instance.GetShopItemCenter().SetVisible(true);

        if (null != UIManager.Instance.GetShopItemCenter())
            UIManager.Instance.GetShopItemCenter().ChangeTab();
    }

    #region Callback
    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + this.name);
            return;
        }

        switch (UIButton.current.name)
        {
            case "ETCTab":
                {
                    m_ShopItemTab = ShopItemTab.ETC;
                    RefreshTab();
                }
                break;
        }

        Logger.on("[Shop_ItemTop] OnUIClick." + UIButton.current.name);
    }
    #endregion UICallback

    public ShopDBCategory GetCurTab()
    {
        // Always returns Item, whichever tab is stored; Shop_ItemCenter uses it to choose its shop
        // category.
        return ShopDBCategory.Item;
    }
}
