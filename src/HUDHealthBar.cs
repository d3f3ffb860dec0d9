/*
 * Draws a health bar that floats above one player's character. Update does nothing until SetUserNo
 * has set a value other than -1. It then takes the zombie path, which uses the rate and world
 * position pushed in by SetInfo, or the normal path, which reads the character's live health
 * through MultiManager. Both paths project a point above the target through the local player's
 * camera and map it into the HUD's local space.
 */
using UnityEngine;

public class HUDHealthBar : UIBase
{
	[SerializeField]
	private	UIProgressBar	m_ProgressBar;

	private	GameObject		m_Pivot;

	[SerializeField]
	private	UISprite[]		m_SpriteBars;

	private	int			m_UserNo = -1;

	private	float		m_HealthRate = 0f;

	private	Vector3		m_TargetPosition = Vector3.zero;

	private void	Awake()
	{
	}

	private void	Start()
	{
		if(null != m_ProgressBar)
		{
			// m_Pivot is the object that gets moved, and Update returns early until Start has set
			// it.
			m_Pivot = m_ProgressBar.gameObject;
		}
	}

	private void	OnDestroy()
	{
		m_ProgressBar = null;

		Util.DestroyArray<UISprite>(ref m_SpriteBars);
	}

	private void	UpdateNormal()
	{
		Character character = MultiManager.Instance.GetCharacterByUserNo(m_UserNo);
		if(null == character)
		{
			return;
		}

		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null == player)
		{
			return;
		}

		// Health is divided by GlobalValue.GetMaxHealth() to give the 0..1 bar value.
		m_ProgressBar.value = ((float)character.GetHealth()) / ((float)GlobalValue.GetMaxHealth());
		if(null != m_Pivot)
		{
			float rate = Screen.width / Screen.height;
			Vector3 pos = character.GetWorldPosition();
			pos.y += 1.2f;
			Vector3 screen = player.GetCameraManager().WorldToScreenPointW(pos);
			// The projected screen point is offset by ScreenResolution and scaled on each axis by
			// RootResolution to give UI-local coordinates. Dropping z keeps the bar flat on the UI
			// plane.
			screen -= UIManager.Instance.GetMenuGameMulti().ScreenResolution;
			screen.x = screen.x * UIManager.Instance.GetMenuGameMulti().RootResolution.x;
			screen.y = screen.y * UIManager.Instance.GetMenuGameMulti().RootResolution.y;
			screen.z = 0f;

			m_Pivot.transform.localPosition = screen;
		}
	}

	private void	UpdateZombie()
	{
		Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
		if(null == player)
		{
			return;
		}

		m_ProgressBar.value = m_HealthRate;
		if(null != m_Pivot)
		{
			float rate = Screen.width / Screen.height;
			Vector3 pos = m_TargetPosition;
			pos.y += 2.0f;
			Vector3 screen = player.GetCameraManager().WorldToScreenPointW(pos);
			screen -= UIManager.Instance.GetMenuGameMulti().ScreenResolution;
			screen.x = screen.x * UIManager.Instance.GetMenuGameMulti().RootResolution.x;
			screen.y = screen.y * UIManager.Instance.GetMenuGameMulti().RootResolution.y;
			screen.z = 0.0f;

			m_Pivot.transform.localPosition = screen;
		}
	}

	private void	Update()
	{
		if((null == m_Pivot) || (null == m_ProgressBar))
		{
			return;
		}

		if(-1 == m_UserNo)
		{
			return;
		}

		if(false == isActiveAndEnabled)
		{
			return;
		}

		if(ClassSingleton<GameDocument>.Instance.IsLocalGameType(GameType.ZombieAttack))
		{
			UpdateZombie();
		}
		else
		{
			UpdateNormal();
		}
	}

	public void		SetUserNo(int InUserNo)
	{
		m_UserNo = InUserNo;
	}

	public void		OnOff(bool InOn)
	{
		if(null == m_SpriteBars)
		{
			return;
		}

		int size = m_SpriteBars.Length;
		for(int i = 0; i < size; i++)
		{
			// This hides the bars by alpha only, so the objects stay active and Update keeps
			// positioning them.
			m_SpriteBars[i].alpha = (true == InOn) ? 1f : 0f;
		}
	}

	public void		SetInfo(float InHPRate, Vector3 InWorldPosition)
	{
		m_HealthRate = InHPRate;
		// Negative rates clamp to 0; other values are stored as given.
		if(0f > m_HealthRate)
		{
			m_HealthRate = 0f;
		}

		m_TargetPosition = InWorldPosition;
	}

}
