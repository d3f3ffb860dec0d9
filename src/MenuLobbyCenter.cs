/*
 * Lobby background panel that passes its texture to Util.ArrangeBackground once, in Awake.
 */
using UnityEngine;

public class MenuLobbyCenter : UIBase
{
    [SerializeField]
    private UITexture   m_Texture;

    private void OnDestroy()
    {
        m_Texture = null;
    }

    // Use this for initialization
    void Awake()
    {
        Util.ArrangeBackground(m_Texture);
    }
}
