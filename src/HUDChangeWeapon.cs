/*
 * Weapon-switch HUD with main, sub and throw slots, each with a silhouette sprite, a frame box and
 * an ammo label. A button click either reloads the weapon in hand or switches the player to the
 * tapped slot. SetWhiteWeapon, SetAmmo and DoSelect redraw the silhouettes, ammo counts and the
 * highlighted slot. SetAmmo also greys out the throw slot through DoEnableThrow when its clip
 * reaches zero.
 */
using UnityEngine;

public class HUDChangeWeapon : UIBase
{
    [SerializeField] private UISprite m_SpriteMain;
    [SerializeField] private UISprite m_SpriteSub;
    [SerializeField] private UISprite m_SpriteThrow;

    [SerializeField] private UISprite m_SpriteMainBox;
    [SerializeField] private UISprite m_SpriteSubBox;
    [SerializeField] private UISprite m_SpriteThrowBox;

    [SerializeField] private UILabel m_LabelMain;
    [SerializeField] private UILabel m_LabelSub;
    [SerializeField] private UILabel m_LabelThrow;

    void Awake()
    {
        // Clicks on this HUD go to OnClick, which matches them by button name.
        InitEventDelegate(this, "OnClick");
    }

    void OnDestroy()
    {
        m_SpriteMain = null;
        m_SpriteSub = null;
        m_SpriteThrow = null;

        m_SpriteMainBox = null;
        m_SpriteSubBox = null;
        m_SpriteThrowBox = null;

        m_LabelMain = null;
        m_LabelSub = null;
        m_LabelThrow = null;
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("HUDChangeWeapon", "OnClick.UIButton.current.null <- " + this.name);
            return;
        }

        Player player = GameDocument.Instance.GetPlayer();

        // Without a player there is nothing to switch or reload, so the click is only logged.
        if (null == player)
        {
            Logger.on("HUDChangeWeapon", "OnClick.Player.null");
            return;
        }

        Logger.on("HUDChangeWeapon", "OnClick." + UIButton.current.name);
        switch (UIButton.current.name)
        {
            case "BtnMainWeapon":
                // Tapping the slot already in hand reloads it; tapping another slot switches to
                // that equipment order.
                if ((int)EquipmentType.Primary == player.GetCurWeaponOrder())
                {
                    player.OnReloadAmmo();
                }
                else
                {
                    player.OnSetWeapon((int)EquipmentType.Primary);    // 0: main
                }               
                break;
            case "BtnSubWeapon":
                if ((int)EquipmentType.Secondary == player.GetCurWeaponOrder())
                {
                    player.OnReloadAmmo();
                } 
                else
                {
                    player.OnSetWeapon((int)EquipmentType.Secondary);
                }
                break;
            case "BtnThrowWeapon":
                // The player switches to the throw weapon only when its clip is not empty; both
                // empty-clip cases leave the current weapon in place.
                if (true == player.IsNoClipAmmo((int)EquipmentType.Throw) // no clip end
                    && true == player.IsNoMaxAmmo((int)EquipmentType.Throw)) // no max end
                {

                }
                else if (true == player.IsNoClipAmmo((int)EquipmentType.Throw))
                {

                }
                else
                {
                    player.OnSetWeapon((int)EquipmentType.Throw);
                }
                break;
        }
    }

    /// <summary>
    /// Looks up the silhouette sprite by weapon index and puts it in the slot for the given order;
    /// other orders are ignored.
    /// </summary>
    public void SetWhiteWeapon(EquipmentType InWeaponOrder, int InWeaponIndex)
    {
        switch(InWeaponOrder)
        {
            case EquipmentType.Primary:
                if (null != m_SpriteMain)
                {
                    m_SpriteMain.spriteName = WeaponPVManager.Instance.GetSilhouetteName(InWeaponIndex);
                }     
                break;
            case EquipmentType.Secondary:
                if (null != m_SpriteSub)
                {
                    m_SpriteSub.spriteName = WeaponPVManager.Instance.GetSilhouetteName(InWeaponIndex);
                }            
                break;
            case EquipmentType.Throw:
                if (null != m_SpriteThrow)
                {
                    m_SpriteThrow.spriteName = WeaponPVManager.Instance.GetSilhouetteName(InWeaponIndex);
                }           
                break;
        }
    }

    /// <summary>
    /// White means usable and gray means not; the color is applied to the throw sprite, its box and
    /// its label together.
    /// </summary>
    public void DoEnableThrow(bool InEnable)
    {
        if (null != m_SpriteThrow)
        {
            if (InEnable)
            {
                m_SpriteThrow.color = Color.white;
            }
            else
            {
                m_SpriteThrow.color = Color.gray;
            }
            
        }

        if (null != m_SpriteThrowBox)
        {
            if (InEnable)
            {
                m_SpriteThrowBox.color = Color.white;
            }
            else
            {
                m_SpriteThrowBox.color = Color.gray;
            }
        }

        if (null != m_LabelThrow)
        {
            if (InEnable)
            {
                m_LabelThrow.color = Color.white;
            }
            else
            {
                m_LabelThrow.color = Color.gray;
            }

        }
    }

    /// <summary>
    /// Ammo is shown as clip/max, so 12 and 90 give "12/90".
    /// </summary>
    public void SetAmmo(EquipmentType InWeaponOrder, int InCurClipAmmo, int InMaxAmmo)
    {
        switch (InWeaponOrder)
        {
            case EquipmentType.Primary:
                if (null != m_LabelMain)
                {
                    m_LabelMain.text = string.Format("{0}/{1}", InCurClipAmmo, InMaxAmmo);
                }
                break;
            case EquipmentType.Secondary:
                if (null != m_LabelSub)
                {
                    m_LabelSub.text = string.Format("{0}/{1}", InCurClipAmmo, InMaxAmmo);
                }  
                break;
            case EquipmentType.Melee: // 필요없음
                break;
            case EquipmentType.Throw:
                if (null != m_LabelThrow)
                {
                    m_LabelThrow.text = string.Format("{0}/{1}", InCurClipAmmo, InMaxAmmo);
                    // An empty throw clip greys the slot, so "0/2" is gray and "1/2" turns it
                    // white again.
                    if (0 == InCurClipAmmo)
                    {
                        DoEnableThrow(false);
                    }
                    else
                    {
                        DoEnableThrow(true);
                    }
                }   
                break;
        }        
    }

    /// <summary>
    /// Paints the box for the given order green and the others white. An order with no box, such as
    /// Melee, leaves all three boxes white.
    /// </summary>
    public void DoSelect(EquipmentType InWeaponOrder)
    {
        // 선택된 무기
        if (null != m_SpriteMainBox)
        {
            if (EquipmentType.Primary == InWeaponOrder)
            {
                m_SpriteMainBox.color = Color.green;
            }
            else
            {
                m_SpriteMainBox.color = Color.white;
            }
        }

        if (null != m_SpriteSubBox)
        {
            if (EquipmentType.Secondary == InWeaponOrder)
            {
                m_SpriteSubBox.color = Color.green;
            }
            else
            {
                m_SpriteSubBox.color = Color.white;
            }
        }

        if (null != m_SpriteThrowBox)
        {
            if (EquipmentType.Throw == InWeaponOrder)
            {
                m_SpriteThrowBox.color = Color.green;
            }
            else
            {
                m_SpriteThrowBox.color = Color.white;
            }
        }
    }
}
