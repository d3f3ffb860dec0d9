/*
 * Declares run and crouch labels plus crouch and run toggle flags, with no behaviour.
 */
using UnityEngine;

public class HUDControls : UIBase
{
    #region Field
    [SerializeField] UILabel    m_LabelRun;
    [SerializeField] UILabel    m_LabelCrouch;

    bool    m_ToggleCrouch = false;
    bool    m_ToggleRun = true;
    #endregion Field
}
