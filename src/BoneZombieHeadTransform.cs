/*
 * While isOnExplosion is set, pulses this object's uniform scale in LateUpdate. Otherwise it
 * leaves the last scale as it is.
 */
using UnityEngine;
using System;

public class BoneZombieHeadTransform : BoneHeadTransform
{
    private float m_Angle = 0.0f;

    public Boolean isOnExplosion
    {
        set;
        get;
    }

    void LateUpdate()
    {
        if (false == this.isOnExplosion)
            return;

        // The angle advances 400 degrees per second and wraps within 0 to 180, so the sine runs 0
        // to 1 and the scale swings between 0.8 and 1.3, about 2.2 pulses per second.
        m_Angle += Time.deltaTime * 400.0f;
        if (m_Angle > 180.0f)
            m_Angle -= 180.0f;

        float sin = Mathf.Sin(m_Angle * Mathf.Deg2Rad);
        sin = sin * 0.5f - 0.2f + 1.0f;
        this.gameObject.transform.localScale = new Vector3(sin, sin, sin);
    }
}
