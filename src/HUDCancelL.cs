/*
 * HUD cancel button that backs out of the player's current aiming, scope or throw, depending on
 * the weapon type held.
 */
using UnityEngine;

public class HUDCancelL : UIBase {
    
    protected override void OnUIClick(UIMessage InMessage)
    {
        if (null != InMessage)
            Logger.on("[HUDCancelL] OnUIClick." + InMessage.Message);

        if (null != InMessage && "BtnClose" == InMessage.Message)
        {
            Player player = GameDocument.Instance.GetPlayer();
            if (null != player)
            {
                // Sniper and crossbow release aiming, and auto sniper releases the scope, only
                // while the scope HUD is visible. A grenade releases the throw with no condition,
                // and other weapon types do nothing.
                if (player.GetWeaponType() == WeaponType.sniper || player.GetWeaponType() == WeaponType.crossbow )
                {
                    if (UIManager.Instance.GetHUDScope() && UIManager.Instance.GetHUDScope().IsVisible())
                    {
                        player.ReleaseAiming();
                    }

                }
                else if (player.GetWeaponType() == WeaponType.autosniper)
                {
                    if (UIManager.Instance.GetHUDScope() && UIManager.Instance.GetHUDScope().IsVisible())
                    {
                        player.ReleaseScope();
                    }
                }
                else if (player.GetWeaponType() == WeaponType.grenade)
                {
                    player.ReleaseThrow();
                }

            }
            
        }
    }
}
