/*
 * Runs the character shop's tab bar. Awake sends button clicks to OnClick, which maps the button
 * name to a tab and calls RefreshTab. RefreshTab unchecks every toggle and fires its onChange,
 * then checks the current tab's toggle. It then shows the character center panel and calls its
 * ChangeTab. OnEnable goes back to the first tab, but only when UIManager returns a character
 * center.
 */
using UnityEngine;

public class Shop_CharacterTop : UIBase
{
    enum ShopCharacterTab : byte
    {
        SAT,
    }
    ShopCharacterTab        m_ShopCharacterTab;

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
        if (null == UIManager.Instance.GetShopCharacterCenter())
            return;

        m_ShopCharacterTab = ShopCharacterTab.SAT;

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
        // The enum value is the array index, so SAT (0) checks m_Toggles[0]; the array needs one
        // entry for each enum value.
        m_Toggles[(byte)m_ShopCharacterTab].Set(true, true);

        if ( null != UIManager.Instance.GetShopCharacterCenter() )
            UIManager.Instance.GetShopCharacterCenter().SetVisible(true);

        if (null != UIManager.Instance.GetShopCharacterCenter())
            UIManager.Instance.GetShopCharacterCenter().ChangeTab();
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
            case "SATTab":
                {
                    m_ShopCharacterTab = ShopCharacterTab.SAT;
                    RefreshTab();
                }
                break;
        }

        Logger.on("[Shop_CharacterTop] OnUIClick." + UIButton.current.name);
    }
    #endregion UICallback

    public byte GetCurTab()
    {
        // Gives the tab as a one-based number: SAT, which is 0, returns 1.
        return (byte)((byte)m_ShopCharacterTab + 1);
    }
}
