/*
 * Auto-fire switch that keeps its state as the sign of the slide sprite's horizontal scale and
 * saves it to PlayerPrefs on every flip.
 */
using UnityEngine;

public class HUDAutoAimLeft : UIBase {
    [SerializeField] private UISprite m_SpriteSlide;

    void Awake()
    {
        InitEventDelegate(this, "OnClick");

        // A missing setting counts as on. A stored value below 1 flips the slide once, which
        // assumes the sprite starts with a non-negative x scale.
        int AutoFireProp = PlayerPrefs.GetInt(PlayerPrefsProp.AutoFire, 1);

        if (1 > AutoFireProp)
        {
            Toggle();
        }
    }

    void OnDestroy()
    {
        m_SpriteSlide = null;
    }

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("[HUDAutoAimLeft] UIButton.current.null <- " + this.name);
            return;
        }

        switch(UIButton.current.name)
        {
            case "BtnAutoFire":
                Toggle();
                break;
        }
    }

    private void Toggle()
    {
        if (null == m_SpriteSlide)
        {
            return;
        }

        Vector3 localScale = m_SpriteSlide.transform.localScale;

        // Negating x switches the state: 1 becomes -1 and stores 0, and -1 becomes 1 and stores 1.
        localScale.x *= -1f;

        if (0f <= localScale.x)
        {
            PlayerPrefs.SetInt(PlayerPrefsProp.AutoFire, 1);
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefsProp.AutoFire, 0);
        }

        m_SpriteSlide.transform.localScale = localScale;
    }

    public bool IsAutoFire()
    {
        if (null == m_SpriteSlide)
        {
            // Without a sprite, auto-fire reads as off.
            return false;
        }

        if (0f <= m_SpriteSlide.transform.localScale.x)
        {
            return true;
        }

        return false;
    }
}
