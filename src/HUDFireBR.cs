/*
 * Fire button whose press and release reach the player as OnFire true and false, while its icon
 * follows the equipped weapon type.
 */
using UnityEngine;

public class HUDFireBR : UIBase
{
    #region Field
    [SerializeField] GameObject m_BtnFire;
    [SerializeField] UISprite   m_SpriteFire;
    #endregion Field

    #region UnityMessage
    void Start ()
    {
        if ( null != m_BtnFire )
        {
            UIEventListener.Get ( m_BtnFire ).onPress += OnPressButton;
        }
    }

    void OnDestroy ()
    {
        m_SpriteFire = null;
    }
    #endregion UnityMessage

    public void SetSpriteFire ( EquipmentType InEquipOrder )
    {
        if ( null != m_SpriteFire )
        {
            // Melee shows the knife icon, throw shows the grenade icon, and every other type shows
            // the default fire icon.
            string _SpriteName = "hud_shot_fire";
            if ( InEquipOrder == EquipmentType.Melee )
            {
                _SpriteName = "hud_shot_knife";
            }
            else if ( InEquipOrder == EquipmentType.Throw )
            {
                _SpriteName = "hud_shot_granade";
            }
            m_SpriteFire.spriteName = _SpriteName;
        }
    }

    public Vector3 GetBtnFireWorldPosition ()
    {
        if ( null != m_BtnFire )
        {
            return m_BtnFire.transform.position;
        }
        return Vector3.zero;
    }

    private void OnPressButton ( GameObject InSender, bool isPressed )
    {
        if ( null == InSender )
        {
            Logger.on ( "[HUDFireBR] OnPressButton.InSender.null" );
            return;
        }
        Logger.on ( "[HUDFireBR] OnPressButton." + InSender.name );
        // Only a sender named BtnFire is handled. This handler is attached in Start to m_BtnFire,
        // so that object must be named BtnFire for firing to happen.
        switch ( InSender.name )
        {
            case "BtnFire":
            {
                Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
                if ( null != _Player )
                {
                    // Press and release map straight to OnFire, so firing lasts exactly as long as
                    // the button is held.
                    if ( isPressed )
                    {
                        if ( null != _Player )
                        {
                            _Player.OnFire ( true );
                        }
                    }
                    else
                    {
                        if ( null != _Player )
                        {
                            _Player.OnFire ( false );
                        }
                    }
                }
                break;
            }
        }
    }
}
