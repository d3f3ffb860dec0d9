/*
 * A press of the zoom button toggles a local zoom flag unless the player is reloading, switching
 * weapons or sprinting. Update tints the zoom sprite every frame to show whether zoom is blocked,
 * on or off. Other code reads the flag through IsZooming and can force it with SetZooming.
 */
using UnityEngine;

public class HUDControlsTL : UIBase
{
    #region Field
    [SerializeField] GameObject m_BtnZoom;
    [SerializeField] UISprite m_SpriteZooming;
    bool m_Zooming = false;
    #endregion Field

    #region UnityMessage
    void Awake ()
    {
        if ( null != m_BtnZoom )
        {
            // Plain assignment replaces any onPress handler already on the button rather than
            // adding to it.
            UIEventListener.Get ( m_BtnZoom ).onPress = OnPressZoom;
        }
    }

    void Start ()
    {
    }

    void Update ()
    {
        // Without the move-toggle HUD the tint is left as it was, since the sprint check below
        // needs that HUD.
        if ( null == UIManager.Instance.GetHUDMoveToggle () ) return;
        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null != _Player )
        {
            // Red takes priority: death, reloading, weapon switching or either sprint mode
            // override the green zoom-on tint. White means zoom is off and available.
            if ( _Player.IsInDead() )
            {
                m_SpriteZooming.color = Color.red;
            }
            else if ( _Player.IsPlayingReloadAny () || _Player.IsPlayingSelect () || UIManager.Instance.GetHUDMoveToggle ().IsSprinterChecked () || ClassSingleton<GameDocument>.Instance.IsPadSprinter() )
            {
                m_SpriteZooming.color = Color.red;
            }
            else if ( IsZooming () )
            {
                m_SpriteZooming.color = Color.green;
            }
            else
            {
                m_SpriteZooming.color = Color.white;
            }
        }
    }

    void OnDestroy ()
    {
        m_BtnZoom = null;
        m_SpriteZooming = null;
    }
    #endregion UnityMessage

    public bool IsZooming ()
    {
        return m_Zooming;
    }
    public void SetZooming ( bool InZoom )
    {
        m_Zooming = InZoom;
    }

    private void ToggleZooming ()
    {
        m_Zooming = !m_Zooming;
    }

    public void OnOffZooming ( bool InOn )
    {
        if ( null != m_BtnZoom )
        {
            // Only hides or shows the button; m_Zooming keeps its value.
            m_BtnZoom.SetActive ( InOn );
        }
    }

    /// <summary>
    /// Called when a button gets pressed or released.
    /// </summary>
    public void OnPressZoom ( GameObject InSender, bool InPress )
    {
        if ( null == InSender )
        {
            Logger.on ( "[HUDControlsTL] OnPressButton.InSender.null" );
            return;
        }

        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null == _Player )
        {
            Logger.on ( "[HUDControlsTL] OnPressButton.Player is null" );
            return;
        }

        // 무기 리로드 중, 무기 교체 중에는 줌 사용 불가
        if ( _Player.IsPlayingReloadAny () || _Player.IsPlayingSelect () )
        {
            return;
        }

        // 스프린터가 ON 되어 있으면 줌 사용 불가
        if ( null != UIManager.Instance.GetHUDMoveToggle () && UIManager.Instance.GetHUDMoveToggle ().IsSprinterChecked () )
        {
            return;
        }

        // 패드스프린터 상태면 줌 사용 불가
        if (ClassSingleton<GameDocument>.Instance.IsPadSprinter())
        {
            return;
        }

        // Only the press toggles and the release is ignored, so one tap turns zoom on and the next
        // turns it off. Blocked presses leave the zoom state untouched.
        if ( InPress )
        {
            ToggleZooming ();
        }
    }
}
