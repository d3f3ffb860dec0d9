/*
 * Shows the player's current health as plain text and hands its click events to the current
 * scene's OnClick.
 */
using UnityEngine;

public class HUDPlayerHealth : UIBase
{
    [SerializeField]
    UILabel m_LabelHP = null;

    void Awake()
    {
        InitEventDelegate(GameDocument.Instance.GetScene(), "OnClick");
    }

    void OnDestroy()
    {
        m_LabelHP = null;
    }

    public void SetLabelHP(int InCur)
    {
        if (null != m_LabelHP)
        {
            // The value is printed as a plain integer, so 75 shows as "75".
            m_LabelHP.text = string.Format("{0}", InCur);
        }
    }
}
