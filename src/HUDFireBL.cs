/*
 * Fire button whose presses go straight to the current scene's OnPress handler, while its icon
 * follows the equipped weapon type.
 */
using UnityEngine;

public class HUDFireBL : UIBase
{
    #region Field
    [SerializeField] GameObject m_BtnFire2;
    [SerializeField] UISprite m_SpriteFire;
    #endregion Field

    #region UnityMessage
    void Start ()
    {
        if ( null != m_BtnFire2 )
        {
            // The scene is looked up once here, so the handler stays bound to whichever scene was
            // current at Start.
            UIEventListener.Get ( m_BtnFire2 ).onPress += ClassSingleton<GameDocument>.Instance.GetScene ().OnPress;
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

    public Vector3 GetBtnFireWorldPosition()
    {
        if ( null != m_BtnFire2 )
        {
            return m_BtnFire2.transform.position;
        }
        // Vector3.zero marks a missing button and cannot be told apart from a button placed at the
        // world origin.
        return Vector3.zero;
    }
}
