/*
 * Places the on-screen joystick handle inside its base sprite, scaling a stick input in the range
 * −1..1 by a travel radius measured in Start.
 */
using UnityEngine;

public class HUDMovePad : UIBase
{
    [SerializeField]
    UISprite m_SpriteJoysticBase = null;

    [SerializeField]
    UISprite m_SpriteJoysticHandle = null;

    private Vector3 m_JoysticHandle = Vector3.zero;
    private float m_Size = 100.0f;

    private void Start()
    {
        if (null != m_SpriteJoysticBase)
        {
            // Travel radius is half the base width minus the handle width, for example 200 × 0.5 −
            // 40 = 60.
            m_Size = (m_SpriteJoysticBase.width * 0.5f) - m_SpriteJoysticHandle.width;
            m_JoysticHandle = Vector3.zero;
        }
    }

    void OnDestroy()
    {
        m_SpriteJoysticBase = null;
        m_SpriteJoysticHandle = null;
    }

    public void SetJoysticHandle(float InUpDown, float InLeftRight)
    {
        if (null == m_SpriteJoysticHandle)
        {
            return;
        }

        // Inputs scale linearly, so an up input of 1 moves the handle 60 units up in that example.
        m_JoysticHandle.x = InLeftRight * m_Size;
        m_JoysticHandle.y = InUpDown * m_Size;
        m_SpriteJoysticHandle.transform.localPosition = m_JoysticHandle;
    }
}
