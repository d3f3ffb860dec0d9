/*
 * Shows the round label and a countdown that shrinks a circular fill and swaps number sprites as
 * time runs out, playing a clip for each whole second crossed when effect sound is on. Reset sets
 * the round display and countdown length, then Update lowers the remaining time each frame. The
 * tweens replay on enable and rewind on disable.
 */
using UnityEngine;

public class HUDRoundCount : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private UISprite	m_SpriteRoundText;
	[SerializeField]
	private UISprite	m_SpriteRoundNumber;
	[SerializeField]
	private UISprite	m_SpriteCountdownCircle;
	[SerializeField]
	private UISprite	m_SpriteCountdownNumber;
	[SerializeField]
	private UISprite	m_SpriteBack;

	[SerializeField]
	private AudioClip[]	m_Clips;

	#endregion

	#region VARIABLE

	private UITweener[]		m_Tween		= null;
	private AudioSource		m_AudioSource;

	private float			m_MaxTime	= 10.0f;
	private float			m_CurTime	= 10.0f;

	#endregion

	public HUDRoundCount( )
	{
	}

	void Awake( )
	{
		// The current scene, not this panel, is passed as the click target.
		InitEventDelegate( ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick" );

		m_Tween			= GetComponents<UITweener>();
		m_AudioSource	= GetComponent<AudioSource>();
	}
	
	void OnDestroy( )
	{
		m_SpriteRoundText			= null;
		m_SpriteRoundNumber			= null;
		m_SpriteCountdownCircle		= null;
		m_SpriteCountdownNumber		= null;
		m_SpriteBack				= null;

		m_AudioSource				= null;
		Util.DestroyArray<AudioClip>( ref m_Clips );
	}
	
	void OnEnable( )
	{
		if( null != m_Tween )
		{
			for( int i = 0, count = m_Tween.Length; i < count; i++ )
				m_Tween[i].PlayForward();
		}
		Util.ArrangeBackground(m_SpriteBack);
	}
	
	void OnDisable( )
	{
		if( null != m_Tween )
		{
			for( int i = 0, count = m_Tween.Length; i < count; i++ )
				m_Tween[i].ResetToBeginning();
		}
	}

	public void Reset( bool InRoundMatch, float InCountDown, int InRound )
	{
		if( null != m_SpriteRoundText )
			m_SpriteRoundText.enabled = InRoundMatch;

		if( null != m_SpriteRoundNumber )
		{
			m_SpriteRoundNumber.enabled	= InRoundMatch;

			if( InRoundMatch )
				m_SpriteRoundNumber.spriteName = "round_" + InRound.ToString();
		}
		
		if( null != m_SpriteCountdownCircle )
		{
			m_SpriteCountdownCircle.fillAmount = 1.0f;
		}

		//--------------------------------------
		m_MaxTime = m_CurTime = InCountDown;

		if( null != m_SpriteCountdownNumber )
			m_SpriteCountdownNumber.spriteName = "Countdown_" + ((int)InCountDown).ToString();

		// Plays the clip for the starting second; with a countdown of 3 that is clip index 2.
		PlayeSound((int)InCountDown - 1);
	}
	
	public void PlayeSound( int InCount )
	{
		if( OptionData.Instance.GetPlayFXSound() && null != m_AudioSource && null != m_Clips )
		{
			// Out-of-range indices, such as -1 from a zero countdown, play nothing.
			if( 0 <= InCount && m_Clips.Length > InCount )
			{
				m_AudioSource.Stop();

				m_AudioSource.clip = m_Clips[InCount];
				m_AudioSource.Play();
			}
		}		
	}
	
	void Update( )
	{
		// A zero length means no countdown has been set, and this check also guards the fill
		// division.
		if( null == m_SpriteCountdownCircle || null == m_SpriteCountdownNumber || 0.0f == m_MaxTime )
			return;
		
		int LastTime = (int)m_CurTime;
		if( 0.0f < m_CurTime )
			m_CurTime -= Time.deltaTime;
		
		//실패시엔 그냥 0으로 박는다.
		if( 0.0f > m_CurTime )
			m_CurTime = 0.0f;
		
		// The number shown is one above the truncated time: with a length of 3 and 1.5 seconds
		// left, the fill is 0.5 and the sprite is Countdown_2, and crossing below 1.0 plays clip
		// 0. Time is held at zero once it is reached.
		if( LastTime != (int)m_CurTime )
			PlayeSound((int)m_CurTime);
		
		m_SpriteCountdownCircle.fillAmount = m_CurTime/m_MaxTime;
		m_SpriteCountdownNumber.spriteName = "Countdown_" + ((int)m_CurTime + 1).ToString();
	}
}
