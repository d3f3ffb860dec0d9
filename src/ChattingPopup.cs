/*
 * Popup for another chat user. It holds that user's number and nickname along with four option
 * objects. ToggleBallon flips the balloon sprite vertically and stacks the options 54 units apart,
 * always in the order detail, chat, block, add from top to bottom: from y 197 down to 35 when
 * flipped, and from -35 down to -197 otherwise.
 */
using UnityEngine;

public class ChattingPopup : UIBase
{
    [SerializeField]
    private UISprite m_SpriteBallon;

    [SerializeField]
    private GameObject m_DetailObj;

    [SerializeField]
    private GameObject m_ChatObj;

    [SerializeField]
    private GameObject m_BlockObj;

    [SerializeField]
    private GameObject m_AddObj;

    /// <summary>
    /// Stays 0 until SetTargetUserNo is called.
    /// </summary>
    private int m_TargetUserNo = 0;
    private string m_TargetNickname = string.Empty;

    private void OnDestroy()
    {
        m_SpriteBallon = null;
    }

    public void SetTargetUserNo(int InUserNo)
    {
        m_TargetUserNo = InUserNo;
    }

    public int GetTargetUserNo()
    {
        return m_TargetUserNo;
    }

    public void SetTargetNickname(string InNickname)
    {
        m_TargetNickname = InNickname;
    }

    public string GetTargetNickname()
    {
        return m_TargetNickname;
    }
    
    public void ToggleBallon(bool InBottom)
    {
        if (null == m_SpriteBallon)
        {
            return;
        }

        if (InBottom)
        {
            Vector3 scale = Vector3.one;
            // A negative y scale mirrors the balloon vertically.
            scale.y = -1;
            m_SpriteBallon.transform.localScale = scale;

            if (null != m_DetailObj)
            {
                m_DetailObj.transform.localPosition = new Vector3(13f, 197f, 0);
            }

            if (null != m_ChatObj)
            {
                m_ChatObj.transform.localPosition = new Vector3(13f, 143f, 0);
            }

            if (null != m_BlockObj)
            {
                m_BlockObj.transform.localPosition = new Vector3(13f, 89f, 0);
            }

            if (null != m_AddObj)
            {
                m_AddObj.transform.localPosition = new Vector3(13f, 35f, 0);
            }
        }
        else
        {
            // Resets any earlier flip.
            Vector3 scale = Vector3.one;
            m_SpriteBallon.transform.localScale = scale;

            if (null != m_DetailObj)
            {
                m_DetailObj.transform.localPosition = new Vector3(13f, -35f, 0);
            }

            if (null != m_ChatObj)
            {
                m_ChatObj.transform.localPosition = new Vector3(13f, -89f, 0);
            }

            if (null != m_BlockObj)
            {
                m_BlockObj.transform.localPosition = new Vector3(13f, -143f, 0);
            }

            if (null != m_AddObj)
            {
                m_AddObj.transform.localPosition = new Vector3(13f, -197f, 0);
            }
        }
    }
}
