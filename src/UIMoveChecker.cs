/*
 * Extends the checker with a base sprite and a pulsing stop sprite, swapped by RefreshUI depending
 * on whether anything is moving. When stop mode is on, Update pulses the stop sprite's brightness
 * each frame. When sprinter mode is on, checking the control also calls OnFire(false) on the game
 * document's player. Both modes are inspector flags.
 */
using UnityEngine;

public class UIMoveChecker : UIChecker
{
	[SerializeField] private UISprite	m_SpriteBase		= null;
	[SerializeField] private UISprite	m_SpriteStop		= null;
	[SerializeField] private bool		m_IsUsedStop		= false;
	[SerializeField] private bool		m_IsUsedSprinter	= false;

	float			m_StopAlphaTick		= 1.0f;
	Color			m_TempColor			= Color.white;
	
	protected override void Init() 
	{
		base.Init();

		if( null != m_SpriteStop )
		{
			m_SpriteStop.enabled = false;
		}		

		if( true == IsUsedStop() )
		{
			if( null != m_SpriteSelected )
			{
				// In stop mode the selection sprite is made almost fully transparent, so enabling
				// it through OnCheck leaves it nearly invisible while IsChecked still reports it
				// as enabled.
				m_SpriteSelected.alpha = 1.0f / 255.0f;
			}
		}
		return;
	}

	protected override void Destroy() 
	{
		base.Destroy();
		m_SpriteStop = null;

		return;
	}

	void Update()
	{
		if( false == IsUsedStop() )							{ return; }
		if( null == m_SpriteStop )							{ return; }
		if( false == m_SpriteStop.enabled )					{ return; }

		// The tick gains 3 per second and wraps into (0, 2], so brightness follows a triangle wave
		// between 0.5 and 1 that repeats every 2/3 second. For example, tick 0.4 gives 0.7, tick 1
		// gives 1.0, and tick 1.6 gives 0.7.
		m_StopAlphaTick += Time.deltaTime * 3.0f;
        if( 2.0f < m_StopAlphaTick )
        {
            m_StopAlphaTick -= 2.0f;
        }

		float	_FinalValue = 1.0f;
        if( 1.0f >= m_StopAlphaTick )
        {
            _FinalValue = ( m_StopAlphaTick + 1.0f ) * 0.5f;
        }
        else if( 2.0f > m_StopAlphaTick )
        {
            _FinalValue = 1.5f - ( m_StopAlphaTick * 0.5f );
        }

		// Only RGB is written, and alpha stays at the white default of 1.
		m_TempColor.r = m_TempColor.g = m_TempColor.b = _FinalValue;
		m_SpriteStop.color = m_TempColor;

		return;
	}

	public override void OnCheck( bool InSelect )
	{
		base.OnCheck( InSelect );

		if( true == InSelect )
		{
			if( true == IsUsedSprinter() )
			{
				Player _Player = ClassSingleton<GameDocument>.Instance.GetPlayer();
				if( null != _Player )
				{
					_Player.OnFire( false );
				}
			}
		}
		
		return;
	}

	public bool IsUsedStop()
	{
		return m_IsUsedStop;
	}

	public bool IsUsedSprinter()
	{
		return m_IsUsedSprinter;
	}
	
	public void RefreshUI( bool InIsAnyInMoving )
	{
		if( true == IsUsedStop() &&
			true == InIsAnyInMoving )
		{
			if( null != m_SpriteBase )
			{
				m_SpriteBase.enabled = false;
			}

			if( null != m_SpriteStop )
			{
				m_SpriteStop.enabled = true;
				// Resetting the tick to 1 starts each pulse at full brightness.
				m_StopAlphaTick = 1.0f;
			}
		}
		else
		{
			if( null != m_SpriteBase )
			{
				m_SpriteBase.enabled = true;
			}

			if( null != m_SpriteStop )
			{
				m_SpriteStop.enabled = false;
			}
		}

		return;
	}
}
