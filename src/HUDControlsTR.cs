/*
 * Holds references to an ammo sprite, an ammo label and a reload button, with no behaviour beyond
 * clearing two references on destroy.
 */
using UnityEngine;

public class HUDControlsTR : UIBase
{
    #region Field
    [SerializeField] UISprite m_SpriteAmmo;
    [SerializeField] UILabel m_LabelAmmo;
    [SerializeField] GameObject m_BtnReload;
    #endregion Field

    #region UnityMessage
    void Awake ()
    {
    }

    void OnDestroy ()
    {
        m_SpriteAmmo = null;
        m_LabelAmmo = null;
    }
    #endregion UnityMessage
}
