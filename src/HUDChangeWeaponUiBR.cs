/*
 * Weapon-selection panel with four highlight sprites, of which DoSelectUI keeps one lit for
 * primary, secondary, melee or throw. Touch-over messages pick a slot, GetCurSelOrder turns the
 * lit sprite back into an index from 0 to 3, and ApplySelect hands that index to the player.
 * OnEnable decides, each time the panel appears, whether the grenade slot may be chosen. The
 * panel's tweener blocks selection while it is running.
 */
using UnityEngine;

public class HUDChangeWeaponUiBR : UIBase
{
    #region Field
    public UISprite m_SpritePrimarySelect;
    public UISprite m_SpriteSecondarySelect;
    public UISprite m_SpriteKnifeSelect;
    public UISprite m_SpriteGrenadeSelect;

    /// <summary>
    /// Set true by any touch-over that gets past the tweener and grenade checks, and cleared only
    /// by ResetToBeginning.
    /// </summary>
    public bool isOvered { get; set; }
    /// <summary>
    /// Recomputed on every enable. While false, OnUITouchOver refuses the grenade slot.
    /// </summary>
    bool isEnableGrenade { get; set; }

    UITweener m_UITweener = null;

    [SerializeField] AudioSource m_AudioSource;
    [SerializeField] UISprite m_SpriteGrenadeImage;
    [SerializeField] UILabel m_LabelGrenadeName;
    #endregion Field

    #region UnityMessage
    /// <summary>
    /// Starts with the secondary highlight lit, so an ApplySelect before any touch-over passes
    /// index 1.
    /// </summary>
    void Start ()
    {
        m_UITweener = gameObject.GetComponent<UITweener>();

        if ( null != m_SpritePrimarySelect )
        {
            m_SpritePrimarySelect.enabled = false;
        }

        if ( null != m_SpriteSecondarySelect )
        {
            m_SpriteSecondarySelect.enabled = true;
        }

        if ( null != m_SpriteKnifeSelect )
        {
            m_SpriteKnifeSelect.enabled = false;
        }

        if ( null != m_SpriteGrenadeSelect )
        {
            m_SpriteGrenadeSelect.enabled = false;
        }
    }

    void OnDestroy()
    {
        m_SpritePrimarySelect = null;
        m_SpriteSecondarySelect = null;
        m_SpriteKnifeSelect = null;
        m_SpriteGrenadeSelect = null;
        m_AudioSource = null;

        m_SpriteGrenadeImage = null;
        m_LabelGrenadeName = null;
    }

    void OnEnable ()
    {
        isEnableGrenade = false;
        // Gray marks the grenade as unavailable unless every check below passes.
        Color Default_Color = Color.gray;

        int iItemCode = ClassSingleton<ItemManager> .Instance.GetEquipItemCode ( ShareType.E_EQUIP_TYPE.E_SLOT_THROW );

        InvenDB _InvenDB = ClassSingleton<ItemManager> .Instance.GetInvenDB( iItemCode );
        // The grenade counts as usable only if the equipped throw item has a positive
        // m_PeriodCount and the player's IsNoClipAmmo is false for the throw slot. A missing item
        // or player leaves it gray and disabled.
        if( _InvenDB != null && 0 < _InvenDB.m_PeriodCount )
        {
            Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
            if( null != player && player.IsNoClipAmmo((int)EquipmentType.Throw) == false )
            {
                Default_Color = Color.white;
                isEnableGrenade = true;
            }
        }

        if( null != m_SpriteGrenadeImage )
        {
            m_SpriteGrenadeImage.color = Default_Color;
        }

        if( null != m_LabelGrenadeName )
        {
            m_LabelGrenadeName.color = Default_Color;
        }
    }
    #endregion UnityMessage

    public void ResetToBeginning()
    {
        // ResetToBeginning rewinds the tween and Toggle reverses its direction, so each call
        // replays the panel animation. Without a tweener, only isOvered is cleared.
        if(null != m_UITweener)
        {
            m_UITweener.ResetToBeginning();
            m_UITweener.Toggle();
        }
        isOvered = false;
    }

    protected override void OnUITouchOver ( UIMessage InMessage )
    {
        // No selection changes while the tweener is still animating.
        if( m_UITweener.enabled )
            return;
        
        if( InMessage != null )
        {
            Logger.on ( "[HUDChangeWeaponUiBR] OnUITouchOver." + InMessage.Message );
        }

        // Message names map to slots. A message matching none of them still falls through and sets
        // isOvered.
        if("Primary" == InMessage.Message)
        {
            DoSelectUI ( EquipmentType.Primary );
        }
        else if("Secondary"== InMessage.Message)
        {
            DoSelectUI ( EquipmentType.Secondary );
        }
        else if("Melee" == InMessage.Message)
        {
            DoSelectUI ( EquipmentType.Melee );
        }
        else if("Grenade" == InMessage.Message)
        {
            // Returning here also skips isOvered, so touching a disabled grenade leaves the
            // previous selection and over state as they were.
            if(isEnableGrenade == false)
                return;

            DoSelectUI ( EquipmentType.Throw );
        }
        isOvered = true;
    }

    public void DoSelectUI ( EquipmentType InOrder )
    {
        // Each case lights one highlight and turns off the other three. An EquipmentType outside
        // these four cases changes nothing.
        switch ( InOrder )
        {
            case EquipmentType.Primary:
            {
                if ( null != m_SpritePrimarySelect )
                {
                    m_SpritePrimarySelect.enabled = true;
                }

                if ( null != m_SpriteSecondarySelect )
                {
                    m_SpriteSecondarySelect.enabled = false;
                }

                if ( null != m_SpriteKnifeSelect )
                {
                    m_SpriteKnifeSelect.enabled = false;
                }

                if ( null != m_SpriteGrenadeSelect )
                {
                    m_SpriteGrenadeSelect.enabled = false;
                }

                break;
            }

            case EquipmentType.Secondary:
            {
                if ( null != m_SpritePrimarySelect )
                {
                    m_SpritePrimarySelect.enabled = false;
                }

                if ( null != m_SpriteSecondarySelect )
                {
                    m_SpriteSecondarySelect.enabled = true;
                }

                if ( null != m_SpriteKnifeSelect )
                {
                    m_SpriteKnifeSelect.enabled = false;
                }

                if ( null != m_SpriteGrenadeSelect )
                {
                    m_SpriteGrenadeSelect.enabled = false;
                }
                break;
            }

            case EquipmentType.Melee:
            {
                if ( null != m_SpritePrimarySelect )
                {
                    m_SpritePrimarySelect.enabled = false;
                }

                if ( null != m_SpriteSecondarySelect )
                {
                    m_SpriteSecondarySelect.enabled = false;
                }

                if ( null != m_SpriteKnifeSelect )
                {
                    m_SpriteKnifeSelect.enabled = true;
                }

                if ( null != m_SpriteGrenadeSelect )
                {
                    m_SpriteGrenadeSelect.enabled = false;
                }
                break;
            }

            case EquipmentType.Throw:
            {
                if ( null != m_SpritePrimarySelect )
                {
                    m_SpritePrimarySelect.enabled = false;
                }

                if ( null != m_SpriteSecondarySelect )
                {
                    m_SpriteSecondarySelect.enabled = false;
                }

                if ( null != m_SpriteKnifeSelect )
                {
                    m_SpriteKnifeSelect.enabled = false;
                }

                if ( null != m_SpriteGrenadeSelect )
                {
                    m_SpriteGrenadeSelect.enabled = true;
                }
                break;
            }
        }
    }

    public int GetCurSelOrder ()
    {
        // Checks run in the order primary, secondary, knife, grenade, and the first lit sprite
        // wins. With none lit the result is 0, the same as primary. For example, only the knife
        // highlight lit gives 2.
        int iRetOrder = 0;
        if ( null != m_SpritePrimarySelect && m_SpritePrimarySelect.enabled )
        {
            iRetOrder = 0;
        }
        else if ( null != m_SpriteSecondarySelect && m_SpriteSecondarySelect.enabled )
        {
            iRetOrder = 1;
        }
        else if ( null != m_SpriteKnifeSelect && m_SpriteKnifeSelect.enabled )
        {
            iRetOrder = 2;
        }
        else if ( null != m_SpriteGrenadeSelect && m_SpriteGrenadeSelect.enabled )
        {
            iRetOrder = 3;
        }
        return iRetOrder;
    }

    public void ApplySelect ()
    {
        // The index from GetCurSelOrder is passed unchanged to OnSetWeapon. Nothing happens when
        // there is no player.
        int iOrder = GetCurSelOrder ();
        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null != _Player )
        {
            _Player.OnSetWeapon ( iOrder );
        }
    }

	public void PlaySound()
	{
        if( null == m_AudioSource )
            return;

        // Stopping first makes repeated calls restart the clip from its beginning. When the FX
        // sound option is off, the call only silences a clip that is still playing.
        m_AudioSource.Stop();
        if( OptionData.Instance.GetPlayFXSound() )
        {
            m_AudioSource.Play();
        }
	}
}
