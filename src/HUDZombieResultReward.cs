/*
 * Fills the zombie-mode result panel from GameDocument's battle result each time the panel is
 * enabled, so reopening it shows the latest result. Coin and experience come from the result's add
 * fields, the wave from Param0 and the play time from Param1. The confirm button asks the server
 * to return to the room and then hides the panel.
 */
using UnityEngine;

public class HUDZombieResultReward : UIBase
{
    [SerializeField]
    private UISprite        m_SpriteMask    = null;
    [SerializeField]
    private UILabel         m_LabelCoin     = null;
    [SerializeField]
    private UILabel         m_LabelEXP      = null;
    [SerializeField]
    private UILabel         m_LabelWave     = null;
    [SerializeField]
    private UILabel         m_LabelTime     = null;
    [SerializeField]
    private UILabel         m_LabelScore    = null;
    [SerializeField]
    private GameObject      m_CompletePivot = null;

    void Awake() 
    {
        InitEventDelegate(this, "OnClick");
    }

    void OnDestroy()
    {
        m_SpriteMask    = null;
        m_LabelCoin     = null;
        m_LabelEXP      = null;
        m_LabelWave     = null;
        m_LabelTime     = null;
        m_LabelScore    = null;
    }

    void OnEnable()
    {
        Util.ArrangeBackground(m_SpriteMask);

        if (null != m_LabelCoin)
        {
            m_LabelCoin.text    = ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddCoin.ToString();
        }

        if (null != m_LabelEXP)
        {
            m_LabelEXP.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_RESULT_REWARD_EXP), ClassSingleton<GameDocument>.Instance.GetBattleResult().nAddExp.ToString());
        }

        if (null != m_LabelWave )
        {
            m_LabelWave.text    = ClassSingleton<GameDocument>.Instance.GetBattleResult().Param0.ToString();
        }

        if(null != m_LabelTime)
        {
            // Param1 is read as milliseconds and rounded to the nearest second: 65400 gives 65.9,
            // which truncates to 65, while 65600 gives 66.1, which becomes 66.
            int _nTime  = (int)(ClassSingleton<GameDocument>.Instance.GetBattleResult().Param1 / 1000.0f + 0.5f);

            m_LabelTime.text    = Util.GetStringTime(_nTime);
        }

        if (null != m_LabelScore)
        {
            m_LabelScore.text    = string.Empty;
        }

        if(null != m_CompletePivot)
        {
            // The complete marker appears only when the wave reached is 20 or more.
            if (20 <= ClassSingleton<GameDocument>.Instance.GetBattleResult().Param0)
            {
                m_CompletePivot.SetActive(true);
            }
            else
            {
                m_CompletePivot.SetActive(false);
            }
        }
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        switch (UIButton.current.name)
        {
            case "BtnConfirm":
                {
                    // Without a proxy, no request is sent and no wait indicator is shown, but the
                    // panel is still hidden.
                    if (NetworkClient.Instance.GetProxy() != null)
                    {
                        // The return request is sent to the server host as secure, reliable
                        // traffic, and the wait indicator stays up while it is pending.
                        NetworkClient.Instance.GetProxy().ReturnRoom(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);

                        WaitProgress.Instance.Show();
                    }
                    SetVisible(false);
                }
                break;
        }
    }
}
