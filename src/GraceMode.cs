/*
 * Grace-period overlay whose progress bar starts full on each enable and drains over about three
 * seconds.
 */
using UnityEngine;

public class GraceMode : UIBase {
    [SerializeField] UITexture m_Texture;
    public UIProgressBar m_GraceModeValue;

	void OnDestroy()
	{
        m_Texture = null;
        m_GraceModeValue = null;
	}

    void OnEnable()
    {
        if (null != m_GraceModeValue)
        {
            m_GraceModeValue.value = 1f;
        }
        
        Util.ArrangeBackground(m_Texture);
    }

    void Update()
    {
        // Subtracting deltaTime / 3 each frame takes the bar from 1 to 0 in roughly 3 seconds.
        m_GraceModeValue.value -= Time.deltaTime / 3f;
    }
}
