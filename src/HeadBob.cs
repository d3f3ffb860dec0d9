/*
 * Produces eased sine offsets on two axes from movement: Init sets sizes, speeds and random
 * phases, OnUpdate advances the phases and eases the outputs, and GetVert and GetHorz return them.
 */
using UnityEngine;

class HeadBob
{
	private float m_VertCur		= 0.0f;
	private float m_VertSize	= 0.05f;
	private float m_VertSpeed	= 30.0f;
	private float m_VertRadian	= 0.0f;

	private float m_HorzCur		= 0.0f;
	private float m_HorzSize	= 0.05f;
	private float m_HorzSpeed	= 30.0f;
	private float m_HorzRadian	= 0.0f;

	private const float MATH_CIRCLE = Mathf.PI * 2;
	
    public void Init(float InVertSize, float InVertSpeed, float InHorzSize, float InHorzSpeed)
	{
		m_VertSize		= InVertSize;
		m_VertCur		= 0.0f;
		m_VertSpeed		= InVertSpeed;
		m_VertRadian	= Random.value * Mathf.PI * 2.0f;

		m_HorzSize		= InHorzSize;
		m_HorzCur		= 0.0f;
		m_HorzSpeed		= InHorzSpeed;
		m_HorzRadian	= Random.value * Mathf.PI * 2.0f;
	}

	public void OnUpdate(float InDeltaTime, float InMoveRate)
	{
		// At a move rate of 0.0001 or less both phases snap to zero, so both targets become 0 and
		// the outputs ease back to rest.
		if (0.0001f >= InMoveRate)
		{
			m_VertRadian	= 0.0f;
			m_HorzRadian	= 0.0f;
		}
		else
		{
			// Each phase step is delta × speed × rate, e.g. 0.02 × 30 × 1 = 0.6 rad, and the phase
			// wraps once it passes 2π.
			m_VertRadian += InDeltaTime * m_VertSpeed * InMoveRate;
			if (MATH_CIRCLE < m_VertRadian)
			{
				m_VertRadian -= MATH_CIRCLE;
			}

			m_HorzRadian += InDeltaTime * m_HorzSpeed * InMoveRate;
			if (MATH_CIRCLE < m_HorzRadian)
			{
				m_HorzRadian -= MATH_CIRCLE;
			}
		}

		float vert = Mathf.Sin(m_VertRadian) * m_VertSize;
		float horz = Mathf.Sin(m_HorzRadian) * m_HorzSize;

		// Each call closes 10% of the gap to the target, e.g. moving from 0 toward 0.05 gives
		// 0.005.
		m_VertCur = Mathf.Lerp(m_VertCur, vert, 0.1f);
		m_HorzCur = Mathf.Lerp(m_HorzCur, horz, 0.1f);
	}

	public float GetVert()
	{
		return m_VertCur;
	}

	public float GetHorz()
	{
		return m_HorzCur;
	}
}
