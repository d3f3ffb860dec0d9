/*
 * Forwards press and release of the swap button, arriving through OnUIPress, to the current
 * player, while other code pushes the weapon silhouette and name to show. A touch region is set up
 * in Start and polled every frame in Update.
 */
using UnityEngine;

public class HUDChangeWeaponBR : UIBase
{
    #region Field
    [SerializeField] UISprite m_SpriteWhiteWeapon;
    [SerializeField] UILabel m_LabelWeaponName;

    bool m_IsPress = false;
    TouchObject m_PanelKey = new TouchObject();
    #endregion Field

    #region UnityMessage
    void Start ()
    {
        // The region starts at the horizontal centre with y 0 and is half the screen tall. On a
        // 1920 by 1080 screen it starts at x 960, is 1920 wide and 540 tall.
        m_PanelKey.Region = new Rect ( Screen.width / 2.0f, 0.0f, (float)Screen.width, Screen.height * 0.5f );
    }

    void OnDestroy ()
    {
        m_SpriteWhiteWeapon = null;
        m_LabelWeaponName = null;
    }
    #endregion UnityMessage

    #region MonoBehaviour
    void Update ()
    {
        m_PanelKey.OnUpdate ( 0.0f );
    }
    #endregion MonoBehaviour

    protected override void OnUIPress ( UIMessage InMessage )
    {
        if ( "BtnSwap" == InMessage.Message )
        {
            Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
            if ( null != _Player )
            {
                // Param3 must hold a bool for this cast to succeed. The pressed state is cached
                // and forwarded unchanged.
                m_IsPress = ( bool )InMessage.Param3;
                _Player.OnSwapWeapon ( m_IsPress );
            }
        }
    }

    public void SetWhiteWeapon ( int InWeaponIndex )
    {
        if ( null != m_SpriteWhiteWeapon )
        {
            m_SpriteWhiteWeapon.spriteName = WeaponPVManager.Instance.GetSilhouetteName ( InWeaponIndex );
            m_SpriteWhiteWeapon.MakePixelPerfect ();
        }
    }

    public void SetWeaponName ( string InName )
    {
        if ( null != m_LabelWeaponName )
        {
            m_LabelWeaponName.text = InName;
        }
    }
}
