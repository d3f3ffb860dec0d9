/*
 * Runs the observer HUD, which shows the name of the player being watched and lets the left and
 * right buttons switch the observed host.
 */
using UnityEngine;
using Nettention.Proud;

public class HUDObserver : UIBase
{
    [SerializeField]
    UISprite m_SpriteBack = null;

    [SerializeField]
    UILabel m_LabelTargetName = null;

    void Awake()
    {
        // Button clicks are routed to OnClick through the base class helper.
        InitEventDelegate(this, "OnClick");
    }

    void Start()
    {
        Util.ArrangeBackgroundHorizon(m_SpriteBack, 184);
    }

    void OnDestroy()
    {
        m_SpriteBack = null;
        m_LabelTargetName = null;
    }

    public void SetTargetName(string InName)
    {
        if (null != m_LabelTargetName)
        {
            m_LabelTargetName.text = InName;
        }
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + this.name);
            return;
        }

        Logger.on("[HUDObserver] OnClick." + UIButton.current.name);
        Player pPlayer = GameDocument.Instance.GetPlayer();
        if (null == pPlayer)
        {
            return;
        }

        // Each button asks for the next teammate host after the current target, differing only in
        // the boolean passed; other button names do nothing.
        switch (UIButton.current.name)
        {
            case "BtnLeft":
                {
                    pPlayer.SetObserverTargetHostID(MultiManager.Instance.GetNextHostID(GameDocument.Instance.GetTeamType(), pPlayer.GetObserverTargetHostID(), true));
                }
                break;
            case "BtnRight":
                {
                    pPlayer.SetObserverTargetHostID(MultiManager.Instance.GetNextHostID(GameDocument.Instance.GetTeamType(), pPlayer.GetObserverTargetHostID(), false));
                }
                break;
        }
    }
}
