/*
 * A single chat slot that hides its label and background when given an empty message. It counts
 * its lifetime down each frame and clears itself once the lifetime reaches zero. InGameChat moves
 * text between slots through GetMessage and GetLifeTime.
 */
using UnityEngine;

public class InGameChatMsg : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_LabelMessage  = null;
    [SerializeField]
    private UISprite m_SpriteBack   = null;
    private float   m_LifeTime      = 0.0f;

    void OnDestroy()
    {
        m_LabelMessage  = null;
        m_SpriteBack    = null;
    }
    
    public void SetMessage(string InMessage, float InTime)
    {
        if(string.IsNullOrEmpty(InMessage))
        {
            if(null != m_LabelMessage)
            {
                m_LabelMessage.text     = string.Empty;
                m_LabelMessage.enabled  = false;
            }

            if(null != m_SpriteBack)
            {
                m_SpriteBack.enabled    = false;
            }

            // Empty text always leaves a hidden, expired slot, whatever time is passed in.
            m_LifeTime  = 0.0f;
        }
        else
        {
            if(null != m_LabelMessage)
            {
                m_LabelMessage.enabled  = true;
                m_LabelMessage.text     = InMessage;
            }

            if(null != m_SpriteBack)
            {
                m_SpriteBack.enabled    = true;
            }

            m_LifeTime  = InTime;
        }
    }

    public string GetMessage()
    {
        if(null != m_LabelMessage)
        {
            return m_LabelMessage.text;
        }

        return string.Empty;
    }

    public float GetLifeTime()
    {
        return m_LifeTime;
    }
	
	// Update is called once per frame
	void Update () 
    {
	    if(0.0f < m_LifeTime)
        {
            m_LifeTime  -= Time.deltaTime;
        }

        // A message set with a lifetime of zero or less is cleared on the next frame; empty slots
        // also pass through here and are cleared again every frame.
        if(0.0f >= m_LifeTime)
        {
            SetMessage(string.Empty, 0.0f);
        }
	}
}
