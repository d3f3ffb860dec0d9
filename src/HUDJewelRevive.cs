/*
 * Shows a revive countdown with a paid quick-revive option. Reset starts a new countdown of InSec
 * seconds and sets the cost label. It colours the jewel, cost and title white when quick revive is
 * allowed and grey when it is not. Update then drains the circle's fill from 1 to 0 over that
 * time. The attached tweens play forward when the object is enabled and rewind when it is
 * disabled. Clicks are routed to the scene's OnClick handler.
 */
using UnityEngine;

public class HUDJewelRevive : UIBase
{
	[SerializeField]
	private	UISprite	m_SpriteCircle;

	[SerializeField]
	private	UISprite	m_SpriteJewel;

	[SerializeField]
	private	UILabel		m_LabelValue;

	[SerializeField]
	private	UILabel		m_LabelTitle;

	private	UITweener[]	m_Tween;

	private	bool		m_EnableQuick = false;

	private	float		m_MaxTime = 10f;

	private	float		m_CurTime = 10f;

	private void	Awake()
	{
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");

		m_Tween = GetComponents<UITweener>();
	}

	private void	OnDestroy()
	{
		m_SpriteCircle = null;
		m_SpriteJewel = null;
		m_LabelValue = null;
		m_LabelTitle = null;

		if(null != m_Tween)
		{
			int size = m_Tween.Length;
			for(int i = 0; i < size; i++)
			{
				m_Tween[i] = null;
			}
			m_Tween = null;
		}
	}

	public void		Reset(float InSec, bool InEnableQuick, int InDiaCost)
	{
		if(null != m_SpriteCircle)
		{
			m_SpriteCircle.fillAmount = 1f;
		}

		m_MaxTime = m_CurTime = InSec;

		m_EnableQuick = InEnableQuick;
		if(true == m_EnableQuick)
		{
			if(null != m_SpriteJewel)
			{
				m_SpriteJewel.color = Color.white;
			}
			if(null != m_LabelValue)
			{
				m_LabelValue.color = Color.white;
			}
			if(null != m_LabelTitle)
			{
				m_LabelTitle.color = Color.white;
			}
		}
		else
		{
			if(null != m_SpriteJewel)
			{
				m_SpriteJewel.color = Color.gray;
			}
			if(null != m_LabelValue)
			{
				m_LabelValue.color = Color.gray;
			}
			if(null != m_LabelTitle)
			{
				m_LabelTitle.color = Color.gray;
			}
		}

		if(null != m_LabelValue)
		{
			m_LabelValue.text = "x" + InDiaCost.ToString();
		}
	}

	private void	OnEnable()
	{
		if(null != m_Tween)
		{
			int size = m_Tween.Length;
			for(int i = 0; i < size; i++)
			{
				m_Tween[i].PlayForward();
			}
		}
	}

	private void	OnDisable()
	{
		if(null != m_Tween)
		{
			int size = m_Tween.Length;
			for(int i = 0; i < size; i++)
			{
				m_Tween[i].ResetToBeginning();
			}
		}
	}

	private void	Update()
	{
		// A max time of zero would make the ratio below undefined, so the circle is left alone
		// until Reset gives a length.
		if((null == m_SpriteCircle) || (0 == m_MaxTime))
		{
			return;
		}

		if(0f < m_CurTime)
		{
			m_CurTime -= Time.deltaTime;
		}

		if(0f > m_CurTime)
		{
			m_CurTime = 0f;
		}

		// For example, after Reset(10) and 2.5 seconds, the fill is 7.5 / 10 = 0.75. The time is
		// clamped at 0, so the fill never goes below 0.
		m_SpriteCircle.fillAmount = m_CurTime / m_MaxTime;
	}

	public bool		IsEnableQuick() { return m_EnableQuick; }
}
