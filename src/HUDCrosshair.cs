/*
 * Dynamic crosshair whose four arms sit at a distance driven by a spread value. Set loads the
 * tuning and resets the spread to its minimum. IncreasePerturb widens it over time, and
 * DecreasePerturb pulls it toward a floor chosen from movement state. Both finish in ApplyPerturb,
 * which clamps the spread and positions the arms, and GetGap exposes the clamped value.
 */
using UnityEngine;

public class HUDCrosshair : UIBase
{
    #region Field
    [SerializeField] GameObject m_Up;
    [SerializeField] GameObject m_Down;
    [SerializeField] GameObject m_Left;
    [SerializeField] GameObject m_Right;

    float m_MinPerturb;
    float m_MaxPerturb = 8f;
    float m_IncrPerturb = 1f;
    float m_DecrPerturb = 1f;

    float m_MovePerturb = 1f;
    float m_CrouchPerturb = 1f;
    float m_JumpPerturb = 1f;

    /// <summary>
    /// ApplyPerturb writes back its clamped value, so this stays within the last range applied.
    /// </summary>
    float m_CurPerturb;

    const float BasePos = 9f;
    #endregion Field

    #region UnityMessage
    void OnDestroy ()
    {
        m_Up = null;
        m_Down = null;
        m_Left = null;
        m_Right = null;
    }
    #endregion UnityMessage

    public void Set ( float InMinPerturb, float InMaxPerturb, float InIncrPerturb, float InDecrPerturb, float InMovePerturb, float InCrouchPerturb, float InJumpPerturb )
    {
        m_MinPerturb = InMinPerturb;
        m_MaxPerturb = InMaxPerturb;
        m_IncrPerturb = InIncrPerturb;
        m_DecrPerturb = InDecrPerturb;
        
        m_MovePerturb = InMovePerturb;
        m_CrouchPerturb = InCrouchPerturb;
        m_JumpPerturb = InJumpPerturb;
        
        m_CurPerturb = m_MinPerturb;
        ApplyPerturb ( m_MinPerturb, m_MaxPerturb );
    }

    public void IncreasePerturb ( float InTimeDelta )
    {
        // For example, an increase rate of 2 with a 0.25 second delta adds 0.5, then ApplyPerturb
        // caps the result at m_MaxPerturb.
        m_CurPerturb += InTimeDelta * m_IncrPerturb;
        ApplyPerturb ( m_MinPerturb, m_MaxPerturb );
    }

    public void DecreasePerturb ( float InTimeDelta, bool InMove, bool InCrouch, bool InJump )
    {
        // Jump overrides crouch, which overrides move, because later assignments win.
        float _Min = m_MinPerturb;
        if ( InMove )
        {
            _Min = m_MovePerturb;
        }

        if ( InCrouch )
        {
            _Min = m_CrouchPerturb;
        }

        if ( InJump )
        {
            _Min = m_JumpPerturb;
        }

        // Above the floor the spread shrinks, and ApplyPerturb stops it at the floor. For example,
        // with floor 2, decrease rate 4 and a 0.5 second delta, 6 becomes 4 and then 2.
        if ( _Min < m_CurPerturb )
        {
            m_CurPerturb -= InTimeDelta * m_DecrPerturb;
            ApplyPerturb ( _Min, m_MaxPerturb );
        }
        else if ( _Min > m_CurPerturb )
        {
            // Below the floor the spread grows, and ApplyPerturb then lifts any remainder straight
            // to the floor, so the floor is reached within this call.
            m_CurPerturb += InTimeDelta * m_IncrPerturb;
            if ( ( InMove ) || ( InCrouch ) || ( InJump ) )
            {
                if ( _Min < m_CurPerturb )
                {
                    m_CurPerturb = _Min;
                }
            }
            ApplyPerturb ( _Min, m_MaxPerturb );
        }
        else
        {
            ApplyPerturb ( _Min, m_MaxPerturb );
        }
    }

    private void ApplyPerturb ( float InMin, float InMax )
    {
        // 대쉬 상태면 크로스헤어 넓어지게(멀어지게)
        float fDash = 1.0f;
        if ( null != UIManager.Instance.GetHUDMoveToggle () && UIManager.Instance.GetHUDMoveToggle ().IsSprinterChecked () )
        {
            fDash = 2.0f;
        }

        // 패드스프린터 상태면 크로스헤어 넓어지게
        if (ClassSingleton<GameDocument>.Instance.IsPadSprinter())
        {
            fDash = 2.0f;
        }

        // The maximum is applied before the minimum, so if the minimum exceeds the maximum the
        // spread ends at the minimum.
        if ( InMax < m_CurPerturb )
        {
            m_CurPerturb = InMax;
        }

        if ( InMin > m_CurPerturb )
        {
            m_CurPerturb = InMin;
        }

        // Each arm sits at (spread + 9) times the dash factor, so spread 3 while sprinting puts
        // each arm 24 units out. The dash factor affects only the arms, not m_CurPerturb or
        // GetGap.
        if ( null != m_Up )
        {
            m_Up.transform.localPosition = Vector3.up * ( m_CurPerturb + BasePos ) * fDash;
        }

        if ( null != m_Down )
        {
            m_Down.transform.localPosition = Vector3.down * ( m_CurPerturb + BasePos ) * fDash;
        }

        if ( null != m_Left )
        {
            m_Left.transform.localPosition = Vector3.left * ( m_CurPerturb + BasePos ) * fDash;
        }

        if ( null != m_Right )
        {
            m_Right.transform.localPosition = Vector3.right * ( m_CurPerturb + BasePos ) * fDash;
        }
    }

    public float GetGap ()
    {
        float _Gap = m_CurPerturb;
        // A negative spread, as from a negative configured minimum, is reported as 0.
        if ( 0 > _Gap )
        {
            _Gap = 0;
        }
        return _Gap;
    }
}
