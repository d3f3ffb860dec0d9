/*
 * Shows the ammo count or an infinite-ammo sprite, routes crouch, reload, jump and turn button
 * presses to the player, and keeps its own crouch toggle that drives the crouch sprite and tint.
 * That toggle changes only through ToggleCrouch, not through the BtnCrouch press handled here, so
 * IsCrouch reports whatever ToggleCrouch last set.
 */
using UnityEngine;

public class HUDControlsR : UIBase
{
    #region Field
    [SerializeField] UISprite   m_SpriteAmmo;
    [SerializeField] UILabel    m_LabelAmmo;
    [SerializeField] UISprite   m_SpriteCrouch;
    [SerializeField] GameObject m_BtnReload;

    bool    m_ToggleCrouch = false;
    #endregion Field

    #region UnityMessage
    void Awake ()
    {
    }

    void OnDestroy ()
    {
        m_SpriteAmmo = null;
        m_LabelAmmo = null;
        m_SpriteCrouch = null;
    }
    #endregion UnityMessage

    public void SetInfinity ( bool InInfinity )
    {
        // The two branches are exact opposites, so a call with false fully undoes an earlier call
        // with true.
        if ( InInfinity )
        {
            if ( null != m_LabelAmmo )
            {
                m_LabelAmmo.enabled = false;
            }

            if ( null != m_SpriteAmmo )
            {
                m_SpriteAmmo.spriteName = "hud_reroad3";
            }
        }
        else
        {
            if ( null != m_LabelAmmo )
            {
                m_LabelAmmo.enabled = true;
            }

            if ( null != m_SpriteAmmo )
            {
                m_SpriteAmmo.spriteName = "hud_reroad2";
            }
        }
    }

    public void SetAmmo ( int InCurClipAmmo, int InMaxAmmo )
    {
        if ( null != m_LabelAmmo )
        {
            // Shows the current clip over the maximum; for example, 12 and 90 give "12/90".
            m_LabelAmmo.text = string.Format ( "{0}/{1}", InCurClipAmmo, InMaxAmmo );
        }
    }

    /// <summary>
    /// Called when a button gets pressed or released.
    /// </summary>
    public void OnButtonPress ()
    {
        if ( null == UIEventTrigger.current )
        {
            Logger.on ( "[HUDControlsR] UIEventTrigger.current.null" );
            return;
        }

        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null == _Player )
        {
            Logger.on ( "[HUDControlsR] Player is null" );
            return;
        }

        // Dispatch is by the triggering GameObject's name. Unmatched names do nothing.
        switch ( UIEventTrigger.current.name )
        {
            case "BtnCrouch":
            {
                _Player.OnCrouch ();
                break;
            }

            case "BtnReload":
            {
                _Player.OnReloadAmmo();
                break;
            }

            case "BtnJump":
            {
                _Player.OnJump ();
                break;
            }

            case "BtnTurn":
            {
                _Player.OnTurn ();
                break;
            }
        }
    }

    public bool ToggleCrouch ( )
    {
        // Flipping first means the returned value is the new state. The first call turns false
        // into true and shows hud_avoiding tinted green.
        m_ToggleCrouch = !m_ToggleCrouch;
        if ( m_ToggleCrouch )
        {
            SetSpriteCrouch ( "hud_avoiding" );
            // Both states share the same alpha, so only the hue changes between crouched and
            // standing.
            SetColorCrouch ( 0f, 0.827451f, 0.2431373f, 0.7843137f );
        }
        else
        {
            SetSpriteCrouch ( "hud_avoiding_stand" );
            SetColorCrouch ( 1f, 1f, 1f, 0.7843137f );
        }

        return m_ToggleCrouch;
    }

    public bool IsCrouch ()
    {
        return m_ToggleCrouch;
    }

    private void SetSpriteCrouch ( string InSpriteName )
    {
        if ( null != m_SpriteCrouch )
        {
            m_SpriteCrouch.spriteName = InSpriteName;
        }
    }

    private void SetColorCrouch ( float InR, float InG, float InB, float InA )
    {
        if ( null != m_SpriteCrouch )
        {
            m_SpriteCrouch.color = new Color ( InR, InG, InB, InA );
        }
    }
}
