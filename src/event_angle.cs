/*
 * Converts raw input readings into angle values. TILTAcceleration measures acceleration against a
 * baseline taken from its first nonzero reading, clamps the difference to ±TiltLimit, smooths it
 * with SmoothDamp and scales it to ±120, returning either that angle or, through UpdateDelta, its
 * change since the previous call. AccelerationAngle runs the same clamp and smoothing on an axis
 * value plus a stored offset, MouseAngle passes values through, and TouchAngle turns successive
 * axis values into frame-scaled differences. Each class except MouseAngle keeps state between
 * calls, and its Init or Reset sets that state up again.
 */
using UnityEngine;

[System.Serializable]
public class TILTAcceleration
{
    public float TiltSmoothing = 0.2f;
    public float TiltLimit = 1.2f;
    public float TiltLowerLimit = -1.0f;
    private float TILT = 0.0f;
    private float TiltSmoothed = 0.0f;
    private float TiltClamped = 0.0f;
    private float TiltNormalised = 0.0f;
    private float TiltVelocity = 0.1f;

    /// <summary>
    /// Baseline taken from the first nonzero reading; a value of 0 means it has not been captured
    /// yet.
    /// </summary>
    private float fInitAcceleration = 0.0f;
    
    private float fCurrent = 0.0f;
    private float fPrev = 0.0f;

    public void Init()
    {
        fInitAcceleration = 0.0f;
        TILT = 0.0f;
        TiltSmoothed = 0.0f;
        TiltClamped = 0.0f;
        TiltNormalised = 0.0f;
        fPrev = 0.0f;
    }

    public float Update(float fAccelerationValue )
    {
        if ( 0.0f == fInitAcceleration )
        {
            fInitAcceleration = fAccelerationValue;
        }

        TILT = -(fAccelerationValue - fInitAcceleration);
        // Overwrites the lower limit on every call, so the clamp range is always symmetric around
        // zero at ±TiltLimit.
        TiltLowerLimit = -TiltLimit;
        TiltClamped = Mathf.Clamp(TILT, TiltLowerLimit, TiltLimit);
        TiltSmoothed = Mathf.SmoothDamp(TiltSmoothed, TiltClamped, ref TiltVelocity, TiltSmoothing);
        TiltNormalised = TiltSmoothed * (1.0f / TiltLimit);
        // Scales the smoothed, clamped tilt to ±120. With a baseline of 0.3 and a steady reading
        // of 0.8, TILT is -0.5 and the output settles at -50; a reading of 2.0 clamps to -1.2 and
        // settles at -120.
        float angleX = TiltNormalised * 120.0f;

        return angleX;
    }

    public float UpdateDelta(float fAccelerationValue, float fDeltaTime, out float fAbsValue)
    {
        if ( 0.0f == fInitAcceleration )
        {
            fInitAcceleration = fAccelerationValue;
        }

        TILT = -(fAccelerationValue - fInitAcceleration);
        TiltLowerLimit = -TiltLimit;
        TiltClamped = Mathf.Clamp(TILT, TiltLowerLimit, TiltLimit);
        TiltSmoothed = Mathf.SmoothDamp(TiltSmoothed, TiltClamped, ref TiltVelocity, TiltSmoothing, Mathf.Infinity, fDeltaTime );
        TiltNormalised = TiltSmoothed * (1.0f / TiltLimit);
        fCurrent = TiltNormalised * 120.0f;

        fAbsValue = fCurrent;

        // A previous value of 0 counts as none, so the first call, or any call after an output of
        // exactly 0, returns a delta of 0. Otherwise, going from 10 to 12 returns 2 while
        // fAbsValue reports 12.
        if ( 0.0f == fPrev )
        {
            fPrev = fCurrent;
        }
        
        float deltaAngleX = fCurrent - fPrev;
        fPrev = fCurrent;

        return deltaAngleX;
    }
}

[System.Serializable]
public class MouseAngle
{
    public MouseAngle()
    {
    }

    public void Init()
    {
    }


    ///mouse axis Value를 받아서 변환해야 할거 없으니까 이면 그냥 있는그대로 받아서 return
    public float Update(float fAxisValue)
    {
        return fAxisValue;
    }

    
}

[System.Serializable]
public class AccelerationAngle
{
    private float TiltSmoothing = 0.2f;
    private float TiltLimit = 1.2f;
    private float TiltLowerLimit = -1.0f;
    private float TILT = 0.0f;
    private float TiltSmoothed = 0.0f;
    private float TiltClamped = 0.0f;
    private float TiltNormalised = 0.0f;
    private float TiltVelocity = 0.1f;

    private float TiltSpeed = 1.8f;

    private float m_fInitRotation;
    private float fPrevEuler = 0.0f;

    /// <summary>
    /// Stores an offset that Update adds to every axis value before the clamp, so ±TiltLimit
    /// applies to the sum.
    /// </summary>
    public void Init(float fInitRotation, float fSpeed )
    {
        m_fInitRotation = fInitRotation;
        TiltSpeed = fSpeed;
    }

    public void Reset()
    {
        fPrevEuler = 0.0f;
    }

    public float Update( float fAxisValue , out float fAbsDeltaEuler)
    {
        float fEuler = 0.0f;

        TILT = fAxisValue + m_fInitRotation;
        TiltLowerLimit = -TiltLimit;
        TiltClamped = Mathf.Clamp(TILT, TiltLowerLimit, TiltLimit);
        TiltSmoothed = Mathf.SmoothDamp(TiltSmoothed, TiltClamped, ref TiltVelocity, TiltSmoothing);
        TiltNormalised = TiltSmoothed * (1.0f / TiltLimit);

        if ( 0.0f == fPrevEuler )
        {
            fPrevEuler = fEuler;
        }

        fAbsDeltaEuler = fEuler - fPrevEuler;

        fPrevEuler = fEuler;

        return fEuler;
    }
}

[System.Serializable]
public class TouchAngle
{
    private float fPrevValue = 0.0f;

    public TouchAngle()
    {

    }

    /// <summary>
    /// Seeds the previous value so that the first Update measures from it.
    /// </summary>
    public void Init( float fAxisValue )
    {
        fPrevValue = fAxisValue;
    }

    /// <summary>
    /// Returns the drop since the previous value times the frame delta, then remembers the new
    /// value: going from 100 to 90 with a delta of 0.02 gives 0.2.
    /// </summary>
    public float Update(float fAxisValue, float fDeltaTime )
    {
        float fEuler = 0.0f;

        fEuler = (fPrevValue - fAxisValue) * fDeltaTime;

        fPrevValue = fAxisValue;

        return fEuler;
    }
}
