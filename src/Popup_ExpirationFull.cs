/*
 * Popup with an arranged background mask. Closing it clears ExpirationManager's state before the
 * popup itself closes.
 */
using UnityEngine;

public class Popup_ExpirationFull : PopupBase
{
    [SerializeField]
    private UISprite m_SpriteMask = null;

    private void Awake()
    {
        Util.ArrangeBackground(m_SpriteMask);
    }

    protected override void OnDestroy()
    {
        m_SpriteMask = null;

        base.OnDestroy();
    }

    public void OnClose()
    {
        ClassSingleton<ExpirationManager>.Instance.Clear();

        Close();
    }
}
