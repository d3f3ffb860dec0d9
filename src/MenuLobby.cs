/*
 * Lobby menu that slides the Naver panel in and out and forwards the Glink and screenshot button
 * clicks to NaverManager.
 */
using UnityEngine;

public class MenuLobby : UIBase
{

#region NAVER
    [SerializeField]
    private TweenPosition   m_NaverToggle       = null;
    private bool            bActiveNaver        = false;
#endregion

    void OnDestroy()
    {
        m_NaverToggle = null;
    }

    // Use this for initialization
    void Awake()
    {
    }


#region NAVER
    /// <summary>
    /// Each call swaps the tween's endpoints and replays it, so the panel moves the other way every
    /// time. bActiveNaver flips alongside it.
    /// </summary>
    public void OnNaverToggle()
    {
        Vector3 strTemp = m_NaverToggle.to;
        Vector3 endTemp = m_NaverToggle.from;

        m_NaverToggle.from = strTemp;
        m_NaverToggle.to = endTemp;

        m_NaverToggle.ResetToBeginning();
        m_NaverToggle.enabled = true;

        bActiveNaver = !bActiveNaver;
    }

    public void OnClickGlinkButton()
    {
        NaverManager.Instance.OnClickGlinkButton();
    }

    public void OnOnClickScreenShotButton()
    {
        NaverManager.Instance.OnClickScreenShotButton();
    }
#endregion
}
