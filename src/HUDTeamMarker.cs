/*
 * Shows a row of markers, each a back and front sprite. SetTotal enables markers up to a count,
 * and SetDead hides the fronts of the last ones to match a dead count.
 */
using UnityEngine;
using System;

[Serializable]
class TeamMarkData
{
	public UISprite	m_SpriteBack;
	public UISprite	m_SpriteFront;
}

public class HUDTeamMarker : UIBase
{
	#region SERIALIZE

	[SerializeField]
	private TeamMarkData[]	m_TeamMarkData;

	#endregion

	private int				m_Total;

	public HUDTeamMarker()
	{
	}

	void Awake()
	{
		m_Total				= 0;
	}
	
	void Start ()
	{
	}
	
	void OnDestroy()
	{
		m_TeamMarkData		= null;
	}

	/// <summary>
	/// The count is clamped to the marker array: 7 with 5 markers enables all 5.
	/// </summary>
	public void SetTotal(int InTotal)
	{
		if( null == m_TeamMarkData )
			return;
		
		int limit	= m_TeamMarkData.Length;
		m_Total		= Mathf.Min(InTotal, limit);

		for( int i = 0; i < limit; i++ )
		{
			if( m_Total > i )
			{
				if( null != m_TeamMarkData[i] )
				{
					m_TeamMarkData[i].m_SpriteBack.enabled	= true;
					m_TeamMarkData[i].m_SpriteFront.enabled	= true;
				}
			}
			else
			{
				if( null != m_TeamMarkData[i] )
				{
					m_TeamMarkData[i].m_SpriteBack.enabled	= false;
					m_TeamMarkData[i].m_SpriteFront.enabled	= false;
				}
			}
		}
	}

	public void SetDead(int InDead)
	{
		if( null == m_TeamMarkData )
			return;

		// Works within the count from SetTotal, which is 0 until that is called. With 5 total and
		// 2 dead, fronts 0 to 2 show, 3 and 4 hide, and backs stay visible.
		for( int i = 0; i < m_Total; i++ )
		{
			if( null == m_TeamMarkData[i] )
				continue;

			if( m_Total - InDead > i )
			{
				m_TeamMarkData[i].m_SpriteFront.enabled	= true;
			}
			else
			{
				m_TeamMarkData[i].m_SpriteFront.enabled	= false;
			}
		}
	}

}
