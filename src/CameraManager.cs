/*
 * Drives a first-person camera from mouse or touch input and layers weapon recoil on top of it
 * each frame. Start caches the transform, sets the player camera to draw over an optional "World
 * Camera" child, and reads that child's field of view from ControlManager. While IsPlay is true,
 * Update decays recoil and turns this frame's input into a yaw and pitch change added to
 * m_CameraAngle. It then rebuilds the local rotation from that angle plus the recoil and shaking
 * offsets. Because the rotation is rebuilt every frame from m_CameraAngle, other code must rotate
 * the camera through SetLocalRotation or SetWorldRotation, which keep that angle in sync.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    const float MATH_PI = 3.1415926535897932384626433832795f;
    const float MATH_HALFPI = MATH_PI * 0.5f;

    Transform m_CachedTransform = null;
    Camera m_Camera = null;
    Camera m_WorldCamera = null;

    bool m_ZoomIn = false;
    bool m_bInversed = false;
    bool m_bDragStop = false;

    public TILTAcceleration m_TiltX = new TILTAcceleration();
    public TILTAcceleration m_TiltY = new TILTAcceleration();
    [HideInInspector]
    public MouseAngle m_CameraX = new MouseAngle();
    [HideInInspector]
    public MouseAngle m_CameraY = new MouseAngle();
    [HideInInspector]
    public TouchAngle m_TouchX = new TouchAngle();
    [HideInInspector]
    public TouchAngle m_TouchY = new TouchAngle();

    /// <summary>
    /// Touch tracker whose screen area is set by SetCameraRegion; Update polls it through OnUpdate
    /// before any input is read.
    /// </summary>
    TouchObject m_CameraKey = new TouchObject();


    /// <summary>
    /// Base pitch (x) and yaw (y) in degrees that input accumulates into, with z kept at 0; recoil
    /// and shaking are added only when the rotation is applied, so they never build up in this
    /// value.
    /// </summary>
    Vector3 m_CameraAngle = Vector3.zero;
    /// <summary>
    /// This frame's input change after inversion, up/down scaling and drag stop, but before camera
    /// or sniper sensitivity; read through GetDelta.
    /// </summary>
    Vector3 m_Delta = Vector3.zero;
    float m_CameraWorkSpeed = 0.34f;
    public Vector3 GetDelta()
    {
        return m_Delta;
    }
    void SetDelta( Vector3 InDelta )
    {
        m_Delta = InDelta;
    }



    public bool IsPlay { get; set; }

    public void SetZoomIn(bool InZoomIn)
    {
        m_ZoomIn = InZoomIn;
    }
    public bool IsZoomIn()
    {
        return m_ZoomIn;
    }
    public void SetInversed(bool InInversed)
    {
        m_bInversed = InInversed;
    }
    bool IsInversed()
    {
        return m_bInversed;
    }

    public void SetDragStop(bool InDragStop)
    {
        m_bDragStop = InDragStop;
    }
    bool IsDragStop()
    {
        return m_bDragStop;
    }

    void Start()
    {
        m_CachedTransform = gameObject.transform;

        m_TiltX.Init();
        m_TiltY.Init();

        m_CameraX.Init();
        m_CameraY.Init();

        m_Camera = gameObject.GetComponent<Camera>();

        // Depth 2 against the world camera's depth 1 makes the player camera render after, and so
        // over, the world camera.
        m_Camera.depth = 2;

        Transform InTrans = transform.Find("World Camera");
        if (null != InTrans)
        {
            m_WorldCamera = InTrans.GetComponent<Camera>();
            if (null != m_WorldCamera)
            {
                m_WorldCamera.depth = 1;
                // Reads the first value of the "WorldFOV" control entry; if that entry is missing,
                // Get returns 0.
                m_WorldCamera.fieldOfView = ControlManager.Instance.Get<float>("WorldFOV", 0);
            }
        }
    }

    void OnDestroy()
    {
        m_Camera = null;
        m_WorldCamera = null;
    }

    public Camera GetPlayerCamera()
    {
        return m_Camera;
    }
    public Camera GetWorldCamera()
    {
        return m_WorldCamera;
    }

    public void SetCameraRegion( bool InRight )
    {
        // The region is half of the screen at its size when this is called: from width/2 for the
        // right half, from 0 for the left.
        if( InRight == true )
            m_CameraKey.Region = new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height);
        else
            m_CameraKey.Region = new Rect(0, 0, Screen.width * 0.5f, Screen.height);
    }

    public bool IsTouch()
    {
        // True on the frame a touch starts in the region and on every frame it is held.
        return ( m_CameraKey.GetTouchDown() || m_CameraKey.GetTouching() );
    }

    public void ResetTouch()
    {
        if( null != m_CameraKey )
            m_CameraKey.SetTouchNone();
    }

    public Vector3 GetWorldPosition()
    {
        return m_CachedTransform.position;
    }
    public Vector3 GetLocalPosition()
    {
        return m_CachedTransform.localPosition;
    }
    public void SetLocalPosition(Vector3 InLocalPosition)
    {
        m_CachedTransform.localPosition = InLocalPosition;
    }

    public Quaternion GetWorldRotation()
    {
        return m_CachedTransform.rotation;
    }
    public Quaternion GetLocalRotation()
    {
        return m_CachedTransform.localRotation;
    }
    public void SetWorldPosition(Vector3 InWorldPosition)
    {
        m_CachedTransform.position = InWorldPosition;
    }
    public void SetLocalRotation(Quaternion InLocalRotation)
    {
        // Storing the Euler angles keeps the next UpdateRotation from overwriting this rotation
        // with the old angle; Unity returns them in 0 to 360, which GetConvertEulerAngle wraps
        // before pitch is clamped.
        m_CameraAngle = InLocalRotation.eulerAngles;
        m_CachedTransform.localRotation = InLocalRotation;
    }
    public void SetWorldRotation(Quaternion InRotation)
    {
        m_CachedTransform.rotation = InRotation;
        // Read back as local angles because UpdateRotation writes localRotation; under a rotated
        // parent the world rotation passed in differs from the local one.
        m_CameraAngle = m_CachedTransform.localRotation.eulerAngles;
    }

    public float GetFOV()
    {
        // The cached camera is null until Start runs, so the component is fetched directly as a
        // fallback.
        if (GetPlayerCamera())
        {
            return GetPlayerCamera().fieldOfView;
        }
        return gameObject.GetComponent<Camera>().fieldOfView;
    }
    public void SetFOV(float InFOV)
    {
        if (GetPlayerCamera())
        {
            GetPlayerCamera().fieldOfView = InFOV;
        }
        else
        {
            gameObject.GetComponent<Camera>().fieldOfView = InFOV;
        }
    }
    public float GetWorldFOV()
    {
        if (null != m_WorldCamera)
        {
            return m_WorldCamera.fieldOfView;
        }
        // With no world camera, the player camera's field of view is reported instead.
        return GetFOV();
    }
    public void SetWorldFOV(float InFOV)
    {
        if (null != m_WorldCamera)
        {
            m_WorldCamera.fieldOfView = InFOV;
        }
    }
    void Update()
    {
        if( false == IsPlay )
            return;

        // Refreshes touch state so UpdateFireBlindly and the input handlers see this frame's
        // touch.
        m_CameraKey.OnUpdate(0);

        UpdateFireBlindly();

        // Handheld devices use touch dragging; every other device type uses the mouse axes.
        switch (GlobalValue.Instance.GetDeviceType())
        {
            case DeviceType.Handheld:					//Mobile
                {                    
                    MobileCameraUpdate();
                    break;
                }
                default:
                {
                    MouseUpdate();
                    break;
                }
        }

        UpdateRotation();
    }

    //---------------------------------------------------------------------------------------------------
    void UpdateRotation()
    {
        // Recoil and shaking are added only here, on top of the base angle, so they can return to
        // zero without moving m_CameraAngle.
        m_CachedTransform.localRotation = Quaternion.Euler(m_CameraAngle + m_CurFireBouncing + m_vFireShaking);
    }
    //---------------------------------------------------------------------------------------------------
    void MobileCameraUpdate()
    {
        Vector3 InCurrEulerAngles = m_CameraAngle;
        Vector3 InEulerAngles = Vector3.zero;

        // On the first frame of a touch, TouchUpdate only records the start point and leaves the
        // change at zero, so the camera does not jump to the finger.
        if( m_CameraKey.GetTouchDown() )
        {
            TouchUpdate(ref InEulerAngles, true);
        }
        else if( m_CameraKey.GetTouching() )
        {
            TouchUpdate(ref InEulerAngles, false);
        }
        if (true == IsInversed())
        {
            // Inversion flips yaw only; pitch keeps its sign.
            InEulerAngles.y *= -1;
        }

        InEulerAngles.x *= OptionData.Instance.GetUpDownSensitivity();
        // Drag stop discards this frame's change, but the wrap and clamp below still run on the
        // stored angle.
        if (true == IsDragStop())
        {
            InEulerAngles = Vector3.zero;
        }

        // Touch changes are tripled on top of the chosen sensitivity, which the mouse path does
        // not do. Example: a yaw change of 2 with camera sensitivity 1.5 adds 9 degrees.
        float Multiply = 3.0f;

        if (true == IsZoomIn())
        {
            InCurrEulerAngles += (InEulerAngles * OptionData.Instance.GetSniperSensitivity()) * Multiply;
        }
        else
        {
            InCurrEulerAngles += (InEulerAngles * OptionData.Instance.GetCameraSensitivity()) * Multiply;
        }

        // Wrapping first makes pitch signed, so a stored 350 becomes -10 before it is clamped
        // between the first and second "CameraRotationX" control values.
        InCurrEulerAngles = GetConvertEulerAngle(InCurrEulerAngles);
        InCurrEulerAngles.x = Mathf.Clamp(InCurrEulerAngles.x, ControlManager.Instance.Get<float>("CameraRotationX", 0), ControlManager.Instance.Get<float>("CameraRotationX", 1));
        // Stored without sensitivity scaling, so GetDelta reports input movement rather than the
        // rotation applied.
        SetDelta(InEulerAngles);
        InCurrEulerAngles.z = 0;
        m_CameraAngle = InCurrEulerAngles;
    }
    //---------------------------------------------------------------------------------------------------
    void MouseUpdate()
    {
        Vector3 InCurrEulerAngles = m_CameraAngle;
        Vector3 InEulerAngles = Vector3.zero;
        InEulerAngles.y = m_CameraX.Update(Input.GetAxis("Mouse X"));
        // Mouse Y is negated because a positive x rotation in Unity pitches the view down; moving
        // the mouse up therefore looks up.
        InEulerAngles.x = -m_CameraY.Update(Input.GetAxis("Mouse Y"));
        InEulerAngles.z = 0;

        if (true == IsInversed())
        {
            InEulerAngles.y *= -1;
        }
        InEulerAngles.x *= OptionData.Instance.GetUpDownSensitivity();

        if (true == IsZoomIn())
        {
            InCurrEulerAngles += (InEulerAngles * OptionData.Instance.GetSniperSensitivity());

        }
        else
        {
            InCurrEulerAngles += (InEulerAngles * OptionData.Instance.GetCameraSensitivity());

        }

        InCurrEulerAngles = GetConvertEulerAngle(InCurrEulerAngles);
        InCurrEulerAngles.x = Mathf.Clamp(InCurrEulerAngles.x, ControlManager.Instance.Get<float>("CameraRotationX", 0), ControlManager.Instance.Get<float>("CameraRotationX", 1));
        SetDelta(InEulerAngles);
        InCurrEulerAngles.z = 0;
        m_CameraAngle = InCurrEulerAngles;
    }
    //---------------------------------------------------------------------------------------------------
    Vector3 GetConvertEulerAngle(Vector3 vEuler)
    {
        Vector3 InConvert = vEuler;
        if (vEuler.x > 180) { InConvert.x = vEuler.x - 360; }
        if (vEuler.x < -180) { InConvert.x = vEuler.x + 360; }
        if (vEuler.y > 180) { InConvert.y = vEuler.y - 360; }
        if (vEuler.y < -180) { InConvert.y = vEuler.y + 360; }
        if (vEuler.z > 180) { InConvert.z = vEuler.z - 360; }
        if (vEuler.z < -180) { InConvert.z = vEuler.z + 360; }
        return InConvert;
    }

    //---------------------------------------------------------------------------------------------------
    float m_FireReturnRate = 1.0f;
    Vector3 m_vMaxFireShaking = Vector3.one;
    Vector3 m_vMinFireShaking = Vector3.one;
    /// <summary>
    /// Offset added to the rotation in UpdateRotation alongside the recoil offset.
    /// </summary>
    Vector3 m_vFireShaking = Vector3.zero;
    public void SetFireShakingValue(float InFireReturnRate, Vector3 InMaxFireShaking, Vector3 InMinFireShaking, float InFireShakingBackSpeed)
    {
        m_FireReturnRate = InFireReturnRate;
        m_vMaxFireShaking = InMaxFireShaking;
        m_vMinFireShaking = InMinFireShaking;
        m_FireShakingBackSpeed = InFireShakingBackSpeed;
    }

    //---------------------------------------------------------------------------------------------------
    Vector3 m_CurFireBouncing = Vector3.zero;
    Vector2 m_FireBouncingSpeed = Vector2.zero;
    /// <summary>
    /// x is the minimum and y the maximum recovery speed, z how fast the current speed grows per
    /// second.
    /// </summary>
    Vector3 m_FireBouncingBackSpeed = new Vector3(100, 900, 2);
    float m_FireBouncingBackSpeedCur = 100;
    Vector2 m_FireBouncingLimit = Vector2.zero;
    float m_FireShakingBackSpeed = 10;

    //---------------------------------------------------------------------------------------------------
    public void SetFirebouncingValue(float iUpSpeed, float iSideSpeed, float iBackSpeedMin, float iBackSpeedMax, float iBackSpeedMulti, float iUpLimit, float iSideLimit)
    {
        // Kick and recovery speeds are scaled by the same constant, while the limits and the
        // growth rate are used as given.
        m_FireBouncingSpeed.x = iUpSpeed * 0.017444445f;
        m_FireBouncingSpeed.y = iSideSpeed * 0.017444445f;

        m_FireBouncingBackSpeed.x = iBackSpeedMin * 0.017444445f;
        m_FireBouncingBackSpeed.y = iBackSpeedMax * 0.017444445f;
        m_FireBouncingBackSpeed.z = iBackSpeedMulti;
        m_FireBouncingBackSpeedCur = m_FireBouncingBackSpeed.x;
        m_FireBouncingLimit.x = iUpLimit;
        m_FireBouncingLimit.y = iSideLimit;
    }
    /// <summary>
    /// Recoil phase: 0 after DoInitBouncing, 1 rising, 2 drifting toward positive yaw, 3 drifting
    /// toward negative yaw.
    /// </summary>
    int m_BouncingDir = 0;
    public void DoInitBouncing()
    {
        m_BouncingDir = 0;
    }
    public void DoFireBouncing()
    {
        if( m_BouncingDir == 0 )
            m_BouncingDir = 1;

        // Each shot restarts recovery at the minimum speed.
        m_FireBouncingBackSpeedCur = m_FireBouncingBackSpeed.x;
        // Random.value lies in 0..1, so each kick is between half and all of the up speed.
        float InSpeed = 0.5f * (Random.value + 1.0f) * m_FireBouncingSpeed.x;
        m_CurFireBouncing.x -= InSpeed;
        // Once pitch passes the up limit, the kick is partly taken back and the recoil moves
        // sideways instead.
        if ((-m_FireBouncingLimit.x) > m_CurFireBouncing.x)
        {
            if( m_BouncingDir == 1 )
                m_BouncingDir = ( Random.value > 0.5f ) ? 2 : 3;

            InSpeed = 0.5f * (Random.value + 1.0f) * m_FireBouncingSpeed.x;
            m_CurFireBouncing.x += InSpeed;
            if( m_BouncingDir == 2 )
            {
                float InSideSpeed = 0.5f * (Random.value + 1.0f) * m_FireBouncingSpeed.y;
                m_CurFireBouncing.y += InSideSpeed;
                if (m_FireBouncingLimit.y < m_CurFireBouncing.y)
                {
                    m_BouncingDir = 3;
                }
            }
            else
            {
                float InSideSpeed = 0.5f * (Random.value + 1.0f) * m_FireBouncingSpeed.y;
                m_CurFireBouncing.y -= InSideSpeed;
                if ((-m_FireBouncingLimit.y) > m_CurFireBouncing.y)
                {
                    m_BouncingDir = 2;
                }
            }
        }
    }
    void UpdateFireBlindly()
    {
        // Pitch recovers toward zero at the current recovery speed per second and stops at zero
        // instead of overshooting.
        if (0.0f > m_CurFireBouncing.x)
        {
            m_CurFireBouncing.x += Time.deltaTime * m_FireBouncingBackSpeedCur;
            if (0.0f < m_CurFireBouncing.x)
            {
                m_CurFireBouncing.x = 0.0f;
            }
        }
        
        // Side recovery is scaled by |y/x| so yaw and pitch reach zero together; e.g. x = -4 and y
        // = 2 gives 0.5, halving the yaw step. With pitch already at zero the factor stays 1.
        float InCurSideSpeed = 1.0f;
        if (0.0f > m_CurFireBouncing.x)
        {
            InCurSideSpeed = Mathf.Abs(m_CurFireBouncing.y / m_CurFireBouncing.x);
        }
        if (0.0f > m_CurFireBouncing.y)
        {
            m_CurFireBouncing.y += Time.deltaTime * m_FireBouncingBackSpeedCur * InCurSideSpeed;
            if (0.0f < m_CurFireBouncing.y)
            {
                m_CurFireBouncing.y = 0.0f;
            }
        }
        else if (0.0f < m_CurFireBouncing.y)
        {
            m_CurFireBouncing.y -= Time.deltaTime * m_FireBouncingBackSpeedCur * InCurSideSpeed;
            if (0.0f > m_CurFireBouncing.y)
            {
                m_CurFireBouncing.y = 0.0f;
            }
        }
        // The recovery speed grows by z per second and is capped at the maximum. Example: minimum
        // 1, maximum 3, z 2 reaches the cap after one second.
        if (m_FireBouncingBackSpeed.y > m_FireBouncingBackSpeedCur)
        {
            m_FireBouncingBackSpeedCur += Time.deltaTime * m_FireBouncingBackSpeed.z;
        }
        if (m_FireBouncingBackSpeed.y < m_FireBouncingBackSpeedCur)
        {
            m_FireBouncingBackSpeedCur = m_FireBouncingBackSpeed.y;
        }
    }
    //---------------------------------------------------------------------------------------------------
    public void Init()
    {
        // Does nothing before Start has cached the transform.
        if( null == m_CachedTransform )
            return;

        m_CameraAngle = Vector3.zero;
        SetLocalPosition(Vector3.zero);
    }
    
    public Vector3 GetForward()
    {
        if( null != m_CachedTransform )
            return m_CachedTransform.forward;
        // Zero vectors are returned before Start has cached the transform.
        return Vector3.zero;
    }
    public Vector3 GetRight()
    {
        if( null != m_CachedTransform )
            return m_CachedTransform.right;
        return Vector3.zero;
    }
    public Vector3 GetUp()
    {
        if( null != m_CachedTransform )
            return m_CachedTransform.up;
        return Vector3.zero;
    }

    void TiltUpdate(ref Vector3 vEulerAngles)
    {
        float InSpeed1 = 0.0f;
        float InSpeed2 = 0.0f;
        // Sideways acceleration drives yaw with its sign flipped and forward tilt drives pitch;
        // the speeds the trackers report are discarded.
        vEulerAngles.y = m_TiltX.UpdateDelta(Input.acceleration.x, Time.smoothDeltaTime, out InSpeed1) * -1;
        vEulerAngles.x = m_TiltY.UpdateDelta(Input.acceleration.y, Time.smoothDeltaTime, out InSpeed2);
        vEulerAngles.z = 0;
    }

    void TouchUpdate( ref Vector3 vEulerAngles, bool bTouch)
    {
        if (bTouch == true)
        {
            // Start values use the same signs as the Update calls below, so each tracker compares
            // like with like.
            m_TouchX.Init(-1 * m_CameraKey.Position.x);
            m_TouchY.Init(m_CameraKey.Position.y);
        }
        else
        {

            vEulerAngles.y = m_TouchX.Update(-1 * m_CameraKey.Position.x, Time.smoothDeltaTime);
            vEulerAngles.x = m_TouchY.Update(m_CameraKey.Position.y, Time.smoothDeltaTime);
            vEulerAngles.z = 0;
        }
    }

    void ResetAcc()
    {
        m_TiltX.Init();
        m_TiltY.Init();
    }

    public Vector3 WorldToScreenPointW( Vector3 InWorld )
    {
        if (null != GetWorldCamera())
        {
            return GetWorldCamera().WorldToScreenPoint(InWorld);
        }
        // Without a world camera the world position is returned unchanged, unlike
        // WorldToScreenPointP, which returns zero.
        return InWorld;
    }

    public Vector3 WorldToScreenPointP(Vector3 InWorld)
    {
        if (null != GetPlayerCamera())
        {
            return GetPlayerCamera().WorldToScreenPoint(InWorld);
        }
        return Vector3.zero;
    }
}
