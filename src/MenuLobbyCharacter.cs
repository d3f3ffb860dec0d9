/*
 * Lobby panel that displays a render texture supplied by its caller.
 */
using UnityEngine;

public class MenuLobbyCharacter : UIBase
{
    [SerializeField]
    private UITexture   m_Texture;

    private void OnDestroy()
    {
        m_Texture = null;
    }

    public void SetRenderTexture(RenderTexture InTexture)
    {
        m_Texture.mainTexture = InTexture;
    }
}
