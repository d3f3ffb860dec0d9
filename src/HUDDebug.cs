/*
 * Holds two debug labels, but Set and Set2 leave them untouched, and OnDestroy only clears the
 * references.
 */
using UnityEngine;

public class HUDDebug : UIBase
{
    #region Fields
    public UILabel m_Label = null;
    public UILabel m_Label2 = null;
    #endregion Fields

    #region UnityMessage
    void Start ()
    {
    }

    void OnDestroy()
    {
        m_Label = null;
        m_Label2 = null;
    }
    #endregion UnityMessage

    public void Set ( string InText )
    {
    }

    public void Set2 ( string InText )
    {
    }
}
