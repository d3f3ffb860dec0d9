/*
 * Empty HUD class, with no fields or behaviour.
 */
using UnityEngine;

public class HUDDot : UIBase
{
 #region Field
 #endregion Field
}
