/*
 * Short damage flash. Enabling the object plays every tween on it forward and starts a 0.3-second
 * timer. Update hides the object when the timer runs out, and disabling rewinds the tweens so the
 * next enable plays from the start.
 */
using UnityEngine;

public class DamageFX : UIBase {
    private UITweener[] m_Tween = null;
    private const float c_LIFETIME = 0.3f;
    private float	m_LifeTime = 0f;

	void Awake()
	{
        // Collects every UITweener on this object once; the other methods loop over this array.
        m_Tween = GetComponents<UITweener>();
	}

    void OnDestroy()
    {
        if (null != m_Tween)
        {
            for (int i = 0, max = m_Tween.Length; i < max; ++i)
            {
                m_Tween[i] = null;
            }
            m_Tween = null;
        }
    }

    void OnEnable()
    {
        if (null != m_Tween)
        {
            for (int i = 0, max = m_Tween.Length; i < max; ++i)
            {
                m_Tween[i].PlayForward();
            }
        }

        m_LifeTime = c_LIFETIME;
    }

    void OnDisable()
    {
        if (null != m_Tween)
        {
            for (int i = 0, max = m_Tween.Length; i < max; ++i)
            {
                m_Tween[i].ResetToBeginning();
            }
        }
    }

    void Update()
    {
        if (0f < m_LifeTime)
        {
            m_LifeTime -= Time.deltaTime;
            // The object is deactivated once the timer drops below zero, which triggers OnDisable
            // and rewinds the tweens.
            if (0f > m_LifeTime)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Replays the effect while it is still active: each tween is rewound and Toggle is called on
    /// it, and the lifetime goes back to the full 0.3 seconds.
    /// </summary>
    public void ResetToBeginning()
    {
        if (null != m_Tween)
        {
            for (int i = 0, max = m_Tween.Length; i < max; ++i)
            {
                m_Tween[i].ResetToBeginning();
                m_Tween[i].Toggle();
            }
        }
        m_LifeTime = c_LIFETIME;
    }
}
