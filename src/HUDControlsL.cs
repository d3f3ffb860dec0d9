/*
 * Empty HUD class, with no fields or behaviour.
 */
using UnityEngine;

public class HUDControlsL : UIBase
{
    #region Field
    #endregion Field
}
