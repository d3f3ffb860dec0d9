/*
 * Pressing or releasing the button switches the player to the melee weapon and starts or stops
 * firing. On release it also flags the player's BT data to change back to the previous weapon.
 */
using UnityEngine;

public class HUDCutBR : UIBase
{
    #region Field
    [SerializeField] GameObject m_BtnCut;
    #endregion Field

    #region UnityMessage
    void Start ()
    {
        if ( null != m_BtnCut )
        {
            UIEventListener.Get ( m_BtnCut ).onPress += OnPressButton;
        }
    }

    void OnDestroy ()
    {
    }
    #endregion UnityMessage

    private void OnPressButton ( GameObject InSender, bool isPressed )
    {
        if ( null == InSender ) return;
        switch ( InSender.name )
        {
            case "BtnCut":
            {
                Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
                // Nothing happens without a player or its BT data, since the release path needs
                // that data to add the flag.
                if ( null != _Player && _Player.GetBTData() != null )
                {
                    _Player.OnSetWeapon ( (int)EquipmentType.Melee );// 나이프 고정
                    if ( isPressed )
                    {
                        // 칼 공격은 계속 누르고 있을 필요 없이 준비동작이 끝나면 공격이 나가야 함
                        if(_Player.GetCurWeaponOrder()==(int)EquipmentType.Melee && _Player.IsPlayingFireAny()==true)
                        {

                        }
                        else
                        {
                            // A press is ignored while melee is already current and a fire
                            // animation is running, so an attack already under way is not
                            // restarted.
                            _Player.OnFire(true);
                        }
                    }
                    else
                    {
                        _Player.OnFire ( false );
                        _Player.GetBTData().AddFlag(BTDataActor.EventFlag.ChangeWeaponPrev);
                    }
                }
                break;
            }
        }
    }
}
