/*
 * Turns touch drags or keyboard keys into a movement direction each frame, which other code reads
 * through GetDir. Update produces movement only while IsPlay is set, a scene exists and that scene
 * is in the KickOff step. Otherwise it resets the touch tracker and zeroes the direction, and a
 * dead player also gets a zero direction. Handheld devices use the virtual pad path, which anchors
 * the stick at the first touch and snaps drag angles into 10-degree steps. Other devices read the
 * four movement keys from OptionData. The pad path also switches GameDocument's sprint flag.
 */
using UnityEngine;

public class MoveManager : MonoBehaviour
{
    public  bool IsPlay
    {
        get;
        set;
    }

    public  Vector3 GetDir()
    {
        return m_Dir;
    }

    public void SetDir(Vector3 InDir)
    {
        m_Dir = InDir;
    }

    public float realTimeDelta
    {
        get
        {
            return Time.unscaledDeltaTime;
        }
    }

	private void Start()
    {
        m_Dir = Vector3.zero;
        m_BeginTouch = Vector2.zero;
        m_DeltaTouch = Vector2.zero;

        m_TouchObj.isBreakingContain = true;
    }

    /// <summary>
    /// Limits pad input to the right or left half of the screen, full height either way.
    /// </summary>
    public void SetMoveRegion(bool InRight)
    {
        if (InRight)
            m_TouchObj.Region = new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height);
        else
            m_TouchObj.Region = new Rect(0, 0, Screen.width * 0.5f, Screen.height);

    }

    public bool IsTouch()
    {
        return m_TouchObj.GetTouchDown() || m_TouchObj.GetTouching();
    }

    public void ResetTouch()
    {
        if (null != m_TouchObj)
            m_TouchObj.SetTouchNone();
    }

    void Update()
    {
        if (!IsPlay)
            return;

        if (null == ClassSingleton<GameDocument>.Instance.GetScene())
            return;

        //킥오프 상황이 아니면 리턴.
        if (ClassSingleton<GameDocument>.Instance.GetScene().GetSceneStep() != SceneBase.SceneSteps.KickOff)
        {
            // Re-anchoring to the current touch position keeps a stale drag from carrying over
            // once KickOff begins.
            m_TouchObj.Reset();
            m_BeginTouch = m_TouchObj.Position;
            m_DeltaTouch = Vector2.zero;

            m_Dir = Vector3.zero;
            return;
        }

        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player)
        {
            if (player.IsInDead())
            {
                m_Dir = Vector3.zero;
                return;
            }
        }


        // The touch tracker is advanced before either input path reads its down and touching
        // states.
        m_TouchObj.OnUpdate(0);

        switch(GlobalValue.Instance.GetDeviceType())
        {
            case DeviceType.Handheld:
                UpdateMobileMove();
                break;
            default:
                UpdateMove();
                break;
        }
    }

    void UpdateMobileMove()
    {
        // A touch-down re-anchors and gives no movement, a held touch gives the stick direction,
        // and no touch clears both movement and sprint.
        if (OptionData.Instance.IsUsePadControl())
        {
            Vector3 move = Vector3.zero;
            if (m_TouchObj.GetTouchDown())
            {
                move = UpdateDelta(true);
                ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
            }
            else if (m_TouchObj.GetTouching())
            {
                move = UpdateDelta(false);
            }
            else
            {
                ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
            }

            move.y = 0;
            m_Dir = move;
        }
        else
        {
            ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
        }
    }

    void UpdateMove()
    {
        if (null != UIManager.Instance.GetChattingInput())
            if (true == UIManager.Instance.GetChattingInput().IsVisible())
            {
                m_Dir = new Vector3(0, 0, 0);
                return;
            }

        if (null != UIManager.Instance.GetPC_KeyboardInGame())
            if (true == UIManager.Instance.GetPC_KeyboardInGame().IsVisible())
            {
                m_Dir = new Vector3(0, 0, 0);
                return;
            }

        Vector3 v = Vector3.zero;

        // Later checks overwrite earlier ones, so holding left and right moves right, and holding
        // front and back moves back.
        if (Input.GetKey(OptionData.Instance.GetKeyCode(PCKeyboard.LeftMove))
            || Input.GetKeyDown(OptionData.Instance.GetKeyCode(PCKeyboard.LeftMove)))
            v.x = -1;

        if (Input.GetKey(OptionData.Instance.GetKeyCode(PCKeyboard.RightMove))
            || Input.GetKeyDown(OptionData.Instance.GetKeyCode(PCKeyboard.RightMove)))
            v.x = 1;

        if (Input.GetKey(OptionData.Instance.GetKeyCode(PCKeyboard.FrontMove))
            || Input.GetKeyDown(OptionData.Instance.GetKeyCode(PCKeyboard.FrontMove)))
            v.z = 1;

        if (Input.GetKey(OptionData.Instance.GetKeyCode(PCKeyboard.BackMove))
            || Input.GetKeyDown(OptionData.Instance.GetKeyCode(PCKeyboard.BackMove)))
            v.z = -1;

        // Scaling keeps diagonal speed equal to straight speed: (1,0,1) becomes about
        // (0.707,0,0.707), with length about 1.
        if (v.x != 0 && v.z != 0)
            v *= 0.7071f;       // v = sqrt(0.5*0.5*2);

        v.y = 0;
        m_Dir = v;
	}

    /// <summary>
    /// Builds an XZ direction from the drag between the anchor and the current touch. On press-down
    /// it only sets the anchor and returns zero.
    /// </summary>
    Vector3 UpdateDelta(bool InPressDown)
    {
        Vector3 output = Vector3.zero;

        if (InPressDown)
        {
            m_BeginTouch = m_TouchObj.Position;
            m_DeltaTouch = Vector2.zero;
        }
        else
        {
            // Entry 1 of the Joystic settings is the knob size used for the sprint threshold.
            // Entry 2 is the stick radius x, which limits the anchor distance and divides the
            // output.
            float minDetailAngle = ControlManager.Instance.Get<float>("Joystic", 0); 
            float knobSize = ControlManager.Instance.Get<float>("Joystic", 1);
            float x = ControlManager.Instance.Get<float>("Joystic", 2);
            float detailAngle = 10.0f;
                       
            m_DeltaTouch = m_TouchObj.Position - m_BeginTouch;            

            // The angle from straight up is truncated to whole degrees and stretched by 190/180.
            // It is then snapped down to a multiple of 10, clamped to 0..180, and negated for
            // drags to the left. A 45-degree drag gives 47.5, which snaps to 40. A nearly backward
            // 171 gives 180.5, which snaps and clamps to 180, so the stretch makes the full
            // backward step reachable.
            float angle = (int)Vector2.Angle(Vector2.up, m_DeltaTouch.normalized);
            angle = angle * (180 + detailAngle) / 180;
            m_Angle = angle;

            angle = (int)(angle / detailAngle) * detailAngle;
            angle = Mathf.Clamp(angle, 0, 180);
            if (0 > m_DeltaTouch.x)
            {
                angle = -angle;
            }

            float rad = angle * Mathf.Deg2Rad;
            float len = Mathf.Min(m_DeltaTouch.magnitude, x);

            if (OptionData.Instance.IsUsePadControl())
            {
                // Sprint turns on only when the snapped angle is within 10 degrees of straight up
                // and the drag is longer than 0.6 of the knob size.
                if (false == (detailAngle < Mathf.Abs(angle)) && 0.6f < m_DeltaTouch.magnitude / knobSize)
                {
                    ClassSingleton<GameDocument>.Instance.SetPadSprinter(true);
                }
                else
                {
                    ClassSingleton<GameDocument>.Instance.SetPadSprinter(false);
                }
            }

            {
                // len ends up equal to x whatever the drag length, so the direction computed below
                // always has length 1. At the snapped 40 degrees it is about (0.643, 0, 0.766).
                len = x;
            }
            Vector2 offset = Vector2.zero;
            offset.x = Mathf.Sin(rad) * len;
            offset.y = Mathf.Cos(rad) * len;
            output.x = offset.x / x;
            output.z = offset.y / x;

            // When the finger has moved beyond x, the anchor is pulled to x units behind the touch
            // along the snapped direction. The stick base then follows the finger, so reversing
            // takes effect without travelling all the way back.
            if (x < m_DeltaTouch.magnitude)
            {
                float rad2 = (angle + 180) * Mathf.Deg2Rad;

                Vector2 tempOffset = Vector2.zero;
                tempOffset.x = Mathf.Sin(rad2) * x;
                tempOffset.y = Mathf.Cos(rad2) * x;

                m_BeginTouch = m_TouchObj.Position + tempOffset;
            }

            // m_DeltaTouch ends as the snapped offset of length x rather than the raw drag.
            m_DeltaTouch = offset;            
        }       

        return output;
    }

    /// <summary>
    /// Holds the stretched angle before snapping, from the last held-touch update.
    /// </summary>
    float m_Angle;

    Vector3 m_Dir = Vector3.zero;
    Vector2 m_BeginTouch = Vector2.zero;
    Vector2 m_DeltaTouch = Vector2.zero;

    TouchObject m_TouchObj = new TouchObject();
}
