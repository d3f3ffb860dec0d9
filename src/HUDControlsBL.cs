/*
 * Sizes the joystick base from a ControlManager setting, places the joystick handle from stick
 * input, and turns crouch and jump button events into player calls. Button events reach
 * OnButtonPress, with UIEventTrigger.current naming the button that fired.
 */
using UnityEngine;

public class HUDControlsBL : UIBase
{
    #region Field
    [SerializeField] UISprite   m_SpriteRun;
    [SerializeField] UISprite   m_SpriteCrouch;
    [SerializeField] UISprite   m_SpriteJoysticBase;
    [SerializeField] UISprite   m_SpriteJoysticHandle;

    private Vector3 m_JoysticHandle = Vector3.zero;
    #endregion Field

    #region UnityMessage
    void Awake ()
    {
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
    }

    void Start ()
    {
        if ( null != m_SpriteJoysticBase )
        {
            // The cast binds before the multiply, so the setting is truncated and then doubled:
            // 75.6 becomes 75 and gives a size of 150.
            m_SpriteJoysticBase.width = ( int )ControlManager.Instance.Get<float> ( "Joystic", 2  ) * 2;
            m_SpriteJoysticBase.height = ( int )ControlManager.Instance.Get<float> ( "Joystic", 2  ) * 2;
            m_JoysticHandle = Vector3.zero;
        }
    }

    void OnDestroy ()
    {
        m_SpriteRun = null;
        m_SpriteCrouch = null;
        m_SpriteJoysticBase = null;
        m_SpriteJoysticHandle = null;
    }
    #endregion UnityMessage

    public void SetJoysticHandle ( float InUpDown, float InLeftRight )
    {
        if ( null == m_SpriteJoysticHandle) return;
        // Left-right input drives x and up-down drives y in the parent's local space, while z
        // stays 0.
        m_JoysticHandle.x = InLeftRight;
        m_JoysticHandle.y = InUpDown;
        m_SpriteJoysticHandle.transform.localPosition = m_JoysticHandle;
    }


    /// <summary>
    /// Called when a button gets pressed or released.
    /// </summary>

    public void OnButtonPress ()
    {
        if ( null == UIEventTrigger.current )
        {
            Logger.on ( "[HUDControlsBL] UIEventTrigger.current.null" );
            return;
        }

        Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer ();
        if ( null == _Player )
        {
            Logger.on ( "[HUDControlsBL] Player is null" );
            return;
        }

        // Buttons are identified by GameObject name. Names other than these two are ignored.
        switch ( UIEventTrigger.current.name )
        {
            case "BtnCrouch":
            {
                _Player.OnCrouch ();
                break;
            }

            case "BtnJump":
            {
                _Player.OnJump ();
                break;
            }
        }
    }
}
