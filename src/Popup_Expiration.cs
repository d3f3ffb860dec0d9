/*
 * Popup that arranges its background mask sprite on Awake and drops the sprite reference on
 * destroy.
 */
using UnityEngine;

public class Popup_Expiration : PopupBase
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
}
