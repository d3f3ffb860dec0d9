/*
 * Follows one finger that lands inside a screen rectangle, on handheld devices only, as a state
 * machine advanced by calling OnUpdate once per frame. The first touch inside Region is claimed by
 * its fingerId and reported as down. While that finger stays, its dampened, roughness-scaled
 * movement is added to Position and the state is touching. When the finger lifts or leaves the
 * region, the state is up for one update and then none. Callers poll the Get methods after each
 * update, and SetTouchNone or Reset drop the tracked finger.
 */
using UnityEngine;

public class TouchObject
{
    enum State
    {
        eTouchNone,
        eTouchDown,
        eTouchUp,
        eTouching,
    }
    Rect m_rcRegion = new Rect( 0, 0, 0, 0 );
    public Vector2 Position
    {
        get { return m_vPosition; }
    }
    Vector2 m_vPosition = new Vector2(0, 0);
    State m_eTouchState;
    /// <summary>
    /// -1 means no finger is tracked; any other value is the fingerId of the finger being followed.
    /// </summary>
    int m_nIndex = -1;

    public Rect Region
    {
        get { return m_rcRegion;}
        set { m_rcRegion = value;}
    }

    /// <summary>
    /// When true, a tracked finger whose position hits a UI object through UICamera ends as a
    /// touch-up instead of moving the position.
    /// </summary>
    public bool isBreakingContain
    {
        get;
        set;
    }

    #region Health
    public void Reset()
    {
        m_nIndex = -1;
        m_eTouchState = State.eTouchNone;
        m_vPosition = Vector2.zero;
    }

    public void OnUpdate( float InRough )
    {
        if (false == GlobalValue.Instance.IsMobile())
            return;

        // Turns the touch-up state back into none, so GetTouchUp is true for exactly one OnUpdate
        // after a release.
        if (-1 == m_nIndex && State.eTouchUp == m_eTouchState)
        {
            m_eTouchState = State.eTouchNone;
        }

        // Caps the roughness at 9 so the divisor stays positive: roughness 0 gives a power of 10,
        // 5 gives 20, and 9 gives 100.
        if ( 10 <= InRough)
        {
            InRough = 9;
        }

        float fPower = 10 * (10 / (10 - InRough));

        for( int i = 0; i < Input.touchCount; i++ )
        {
            // Only touches inside Region are considered, so a tracked finger that leaves the
            // region is not found and is treated as released below. The first matching touch ends
            // the update.
            Touch touch = Input.GetTouch( i );
            // 크기 안에 들어왔으면
            if ( m_rcRegion.Contains( new Vector2( touch.position.x, touch.position.y ) ) == true )
            {
                // 비어있는 곳에 넣어준다.
                if ( m_nIndex == -1 )
                {
                    // A free tracker claims the first touch inside the region and reports down
                    // without moving the position.
                    m_nIndex = touch.fingerId;
                    m_vPosition = touch.position;
                    m_eTouchState = State.eTouchDown;
                    return;
                }
                else
                {
                    if ( touch.fingerId == m_nIndex )
                    {
                        bool bContain = IsContain(touch.position);

                        if ( isBreakingContain && bContain )
                        {
                            m_eTouchState = State.eTouchUp;
                            m_nIndex = -1;
                            return;
                        }
                        
                        if ( true == bContain &&
                            null != UICamera.rayHitObject)
                        {
                            UIAdapter uiAdapter = UICamera.rayHitObject.GetComponent<UIAdapter>();
                            if ( null != uiAdapter )
                            {
                                uiAdapter.OnTouchOver();
                            }
                        }

                        // Each axis is pulled toward zero by the roughness but keeps a size of at
                        // least 0.2, and zero stays zero. With roughness 1, a delta of 3 becomes 2
                        // and a delta of 0.5 becomes 0.2.
                        Vector2 v2DeltaPosition = touch.deltaPosition;

                        if (0.0f < v2DeltaPosition.x)
                        {
                            v2DeltaPosition.x = Mathf.Max(0.2f, v2DeltaPosition.x - InRough);
                        }

                        if (0.0f > v2DeltaPosition.x)
                        {
                            v2DeltaPosition.x = Mathf.Min(-0.2f, v2DeltaPosition.x + InRough);
                        }

                        if (0.0f < v2DeltaPosition.y)
                        {
                            v2DeltaPosition.y = Mathf.Max(0.2f, v2DeltaPosition.y - InRough);
                        }

                        if (0.0f > v2DeltaPosition.y)
                        {
                            v2DeltaPosition.y = Mathf.Min(-0.2f, v2DeltaPosition.y + InRough);
                        }

                        // Position is a virtual cursor moved by the scaled delta, not the raw
                        // finger position.
                        m_vPosition += Time.deltaTime * fPower * v2DeltaPosition;

                        m_eTouchState = State.eTouching;
                        return;
                    }
                }
            }
        }
        // The tracked finger was not found in this update, so it counts as released.
        if ( m_nIndex != -1 )
        {
            m_eTouchState = State.eTouchUp;
            m_nIndex = -1;
        }
    }

    bool IsContain( Vector3 vecPos )
    {
        return UICamera.Raycast( vecPos );
    }
    #endregion

    #region SetEvent
    public bool GetTouchDown()
    {
        return m_eTouchState == State.eTouchDown;
    }
    public bool GetTouchUp()
    {
        return m_eTouchState == State.eTouchUp;
    }
    public bool GetTouching()
    {
        return m_eTouchState == State.eTouching;
    }
    /// <summary>
    /// Forgets the tracked finger; if that finger is still down inside the region, the next update
    /// claims it again as a new touch-down.
    /// </summary>
    public void SetTouchNone()
    {
        m_eTouchState = State.eTouchNone;
        m_nIndex = -1;
    }
    #endregion
}
