/*
 * Awake and OnDestroy are empty. OnButtonPress only checks for a triggering event and a player,
 * logs when either is missing, and then does nothing further.
 */
using UnityEngine;

public class HUDControlsBR : UIBase
{
    #region UnityMessage
    void Awake ()
    {
    }

    void OnDestroy ()
    {
    }
    #endregion UnityMessage

    /// <summary>
    /// Called when a button gets pressed or released.
    /// </summary>
    public void OnButtonPress ()
    {
        if ( null == UIEventTrigger.current )
        {
            Logger.on ( "[HUDControlsBR] UIEventTrigger.current.null" );
            return;
        }

        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null == _Player )
        {
            Logger.on ( "[HUDControlsBR] Player is null" );
            return;
        }
    }
}
