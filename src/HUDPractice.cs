/*
 * Shows a practice description text, doing nothing when no label is assigned.
 */
using UnityEngine;

public class HUDPractice : UIBase
{
    [SerializeField]
    UILabel m_LabelDesc = null;

    void OnDestroy()
    {
        m_LabelDesc = null;
    }

    public void SetText(string InText)
    {
        if (null != m_LabelDesc)
        {
            m_LabelDesc.text = InText;
        }
    }
}
