/*
 * Friend popup with three tabs (game friends, Facebook friends and make friend), each pairing a
 * toggle with a panel object. A tab button click sets the current tab and calls RefreshTab, which
 * switches every pair off and then turns the selected one on. Tab-specific helpers then adjust the
 * labels. Opening the popup always returns to the game-friend tab.
 */
using UnityEngine;

public class FriendPopupCenter : UIBase
{
    [SerializeField] private UILabel m_SearchNickname;              // 닉네임 찾기

    [SerializeField] private GameObject[] m_FriendObjs;
    [SerializeField] private UIToggle[] m_Toggles;

    /// <summary>
    /// The values index m_Toggles and m_FriendObjs, so both arrays must hold at least three entries
    /// in this order.
    /// </summary>
    private enum FriendTab
    {
        GameFriend = 0,
        FacebookFriend,
        MakeFriend,
    }
    private FriendTab m_FriendTab = FriendTab.GameFriend;

    [SerializeField] private UILabel m_LabelInviteMe;
    [SerializeField] private UILabel m_LabelNoFriend;
    [SerializeField] private UILabel m_LabelRecommand;

    void Awake()
    {
        InitEventDelegate(this, "OnClick");
    }

    void OnDestroy()
    {
        m_SearchNickname = null;
        Util.DestroyArray(ref m_FriendObjs);
        Util.DestroyArray(ref m_Toggles);

        m_LabelInviteMe = null;
        m_LabelNoFriend = null;
        m_LabelRecommand = null;
    }

    void OnEnable()
    {
        m_FriendTab = FriendTab.GameFriend;
        RefreshTab();
    }

    public override void RefreshLabel()
    {
        if(null != m_LabelInviteMe)
            m_LabelInviteMe.text = string.Format(LanguageManager.Instance.Get(ETextCode.CF2_FRIENDPOPUP_REQUEST_NUMBER), 0, 0);

        if (null != m_LabelRecommand)
            m_LabelRecommand.text = LanguageManager.Instance.Get(ETextCode.CN_FRIENDPOPUP_RECOMMAND);
    }

    public void RefreshTab()
    {
        // The loop runs over m_Toggles but also indexes m_FriendObjs, so the object array must be
        // at least as long. Each toggle's onChange delegates run after that toggle is switched
        // off.
        for (int i = 0; i < m_Toggles.Length; ++i)
        {
            m_Toggles[i].Set(false, true);
            m_FriendObjs[i].SetActive(false);

            if (EventDelegate.IsValid(m_Toggles[i].onChange))
            {
                EventDelegate.Execute(m_Toggles[i].onChange);
            }
        }

        // The selected pair is turned on last, which leaves exactly one tab active.
        m_Toggles[(int)m_FriendTab].Set(true, true);
        m_FriendObjs[(int)m_FriendTab].SetActive(true);
    }

    void SubGameFriendUI()
    {
        if (null != m_LabelNoFriend)
        {
            m_LabelNoFriend.enabled = true;
        }
        
    }

    /// <summary>
    /// Sets the same request-count and recommendation text as RefreshLabel and hides the no-friend
    /// label, which SubGameFriendUI shows.
    /// </summary>
    void SubMakeFriendUI()
    {
        if (null != m_LabelInviteMe)
        {
            m_LabelInviteMe.text = string.Format(LanguageManager.Instance.Get(ETextCode.CF2_FRIENDPOPUP_REQUEST_NUMBER), 0, 0);
        }

        if (null != m_LabelNoFriend)
        {
            m_LabelNoFriend.enabled = false;
        }

        if (null != m_LabelRecommand)
        {
            m_LabelRecommand.text = LanguageManager.Instance.Get(ETextCode.CN_FRIENDPOPUP_RECOMMAND);
        }
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + this.name);
            return;
        }

        Logger.on("[FriendPopupCenter] OnClick." + UIButton.current.name);
        switch (UIButton.current.name)
        {
               
            case "GameFriendTab":
                m_FriendTab = FriendTab.GameFriend;

                RefreshTab();
                SubGameFriendUI();

                break;
            case "MakeFriendTab":
                // 친구만들기 페이지

                m_FriendTab = FriendTab.MakeFriend;

                RefreshTab();
                SubMakeFriendUI();
                break;
            case "FacebookFriendTab":
                m_FriendTab = FriendTab.FacebookFriend;

                RefreshTab();

                break;
            case "CloseBtn":
                UIManager.Instance.GetFriendPopupCenter().SetVisible(false);
                // After the popup is hidden, the scene receives an OnClick message through
                // SendMessage.
                GameDocument.Instance.GetScene().SendMessage("OnClick");
                break;
            case "SearchBtn":
                break;
        }
    }
}
