/*
 * Shows directional damage indicators from a fixed pool of DamageFX, reusing them in turn so rapid
 * hits can show several at once.
 */
using UnityEngine;

public class HUDDamageEffect : UIBase
{
    #region Field
    [SerializeField] DamageFX[]    m_Effects;
    private int                 m_Order = 0;
    #endregion Field

    #region UnityMessage
    #endregion UnityMessage

    /// <summary>
    /// HP 감소 이펙트를 주어진 각도로 회전시켜 보여줌
    /// </summary>
    /// <param name="InAngle">이펙트의 로컬 z축 회전 각도 (NaN이면 0)</param>
    public void Show(float InAngle)
    {
        if (float.IsNaN(InAngle))
        {
            InAngle = 0.0f;
        }

        if (null != m_Effects && m_Effects.Length > m_Order && null != m_Effects[m_Order])
        {
            // A slot that is still showing is restarted rather than shown again, so its animation
            // begins anew.
            if ( m_Effects[ m_Order ].IsVisible () )
            {
                m_Effects [ m_Order ].ResetToBeginning ();
            }
            else
            {
                m_Effects [ m_Order ].SetVisible ( true );
            }

            // Only z is replaced, keeping any x and y rotation the effect already has.
            Quaternion _Quat = m_Effects[m_Order].transform.localRotation;
            Vector3 _EulerAngles = _Quat.eulerAngles;
            _EulerAngles.z = InAngle;
            _Quat.eulerAngles = _EulerAngles;
            m_Effects[m_Order].transform.localRotation = _Quat;
            // The index wraps to 0 at the end of the array, so with three effects successive hits
            // use slots 0, 1, 2, 0.
            m_Order++;
            if ( m_Effects.Length <= m_Order )
            {
                m_Order = 0;
            }
        }
    }

    void OnDestroy ()
    {
        if ( null != m_Effects )
        {
            for ( int i = m_Effects.Length, j = 0; j < i; ++j )
            {
                m_Effects[j] = null;
            }
            m_Effects = null;
        }
    }
}
