/*
 * Holds each map's spawn table as map, wave and case dictionaries of ZombieWaveData, loaded from
 * the text asset "ZombiePath" plus the map index. The manager also tracks the highest wave of each
 * map and a used flag on each case. ZombieManager marks cases used as it spawns them and clears
 * the flags when a wave starts or a map is loaded again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieWaveData
{
	public int				m_Case = 0;
	public float			m_CaseDelay = 1.0f;
	public int				m_ZombieInfo = 1;
	/// <summary>
	/// Always filled with four entries, Way0 to Way3, by LoadScript.
	/// </summary>
	public List< int >		m_Way = new List< int >();
	public bool				m_Used = false;

	public int GetRandomWay()
	{
		// Example: Way [2, 0, 0, 3] returns 2 or 3 with equal chance, since non-positive entries
		// are redrawn; an empty list, or 999 draws that all land on non-positive entries, gives 1.
		if( null == m_Way || 1 > m_Way.Count ) return 1;

		int count = m_Way.Count;
		int loop = 1000;
		while( 0 < --loop )
		{
			int index = Random.Range( 0, count );
			if( 0 < m_Way[ index ] ) return m_Way[ index ];					
		}

		return 1;
	}
}

public class ZombieWaveManager : ClassSingleton<ZombieWaveManager>
{
	ParserXML															m_ParserXML = null;
	Dictionary< int, Dictionary< int, Dictionary< int, ZombieWaveData > > >	m_ZombieWaveDatas = new Dictionary< int, Dictionary< int, Dictionary< int, ZombieWaveData > > >();
	/// <summary>
	/// Highest wave number read for each map; it stays 0 if the map's asset gives no rows.
	/// </summary>
	Dictionary< int, int >												m_LastWaves = new Dictionary< int, int >();

	protected override void Awake()
	{
		m_ParserXML = new ParserXML();
	}

	protected override void OnDestroy()
	{
		Util.DestroyDictionary< int, Dictionary< int, Dictionary< int, ZombieWaveData > > >( ref m_ZombieWaveDatas );
		Util.DestroyDictionary< int, int >( ref m_LastWaves );
		m_ParserXML = null;
	}

	public void LoadScript( int InMapIndex )
	{
		if( null == m_ParserXML ) return;

		// A map already loaded is not parsed again; this ResetUsed clears the flags of every
		// loaded map, not only this one.
		if( m_ZombieWaveDatas.ContainsKey( InMapIndex ) )
		{
			ResetUsed();
			return;
		}

		if( false == m_LastWaves.ContainsKey( InMapIndex ) )
		{
			m_LastWaves.Add( InMapIndex, 0 );
		}

		// The map entry is added before parsing, so a failed load leaves it empty and later calls
		// take the early return above.
		m_ZombieWaveDatas.Add( InMapIndex, new Dictionary< int, Dictionary< int, ZombieWaveData > >() );
		if( true == m_ParserXML.Load( ScriptManager.Instance.GetTextAsset( "ZombiePath" + InMapIndex.ToString() ) ) )
		{
			int count = m_ParserXML.GetCount();
			for( int i = 0; i < count; ++i )
			{
				int nWave = int.Parse( m_ParserXML.GetData( i, "Wave" ) );
				if( false == m_ZombieWaveDatas[ InMapIndex ].ContainsKey( nWave ) ) m_ZombieWaveDatas[ InMapIndex ].Add( nWave, new Dictionary< int, ZombieWaveData >() );
				// Example: rows with waves 1, 3 and 2 leave a last wave of 3.
				if( nWave > m_LastWaves[ InMapIndex ] ) m_LastWaves[ InMapIndex ] = nWave;
				int nCase = int.Parse( m_ParserXML.GetData( i, "Case" ) );
				if( false == m_ZombieWaveDatas[ InMapIndex ][ nWave ].ContainsKey( nCase ) ) m_ZombieWaveDatas[ InMapIndex ][ nWave ].Add( nCase, new ZombieWaveData() );
				m_ZombieWaveDatas[ InMapIndex ][ nWave ][ nCase ].m_Case = m_ParserXML.GetDataInt( i, "Case" );
				m_ZombieWaveDatas[ InMapIndex ][ nWave ][ nCase ].m_CaseDelay = m_ParserXML.GetDataFloat( i, "CaseDelay" );
				m_ZombieWaveDatas[ InMapIndex ][ nWave ][ nCase ].m_ZombieInfo = m_ParserXML.GetDataInt( i, "ZombieInfo" );
				for( int j = 0; j < 4; ++j )
				{
					m_ZombieWaveDatas[ InMapIndex ][ nWave ][ nCase ].m_Way.Add( m_ParserXML.GetDataInt( i, "Way" + j.ToString() ) );
				}
			}
		}
		m_ParserXML.Clear();
	}

	public ZombieWaveData GetData( int InMapIndex, int InWave, int InCase )
	{
		if( false == m_ZombieWaveDatas.ContainsKey( InMapIndex ) ) return null;
		if( false == m_ZombieWaveDatas[ InMapIndex ].ContainsKey( InWave ) ) return null;
		if( false == m_ZombieWaveDatas[ InMapIndex ][ InWave ].ContainsKey( InCase ) ) return null;

		return m_ZombieWaveDatas[ InMapIndex ][ InWave ][ InCase ];
	}

	/// <summary>
	/// Reports whether a case exists, whatever its used flag; ZombieManager uses this to detect the
	/// end of a wave.
	/// </summary>
	public bool IsInCase( int InMapIndex, int InWave, int InCase )
	{
		if( false == m_ZombieWaveDatas.ContainsKey( InMapIndex ) ) return false;
		if( false == m_ZombieWaveDatas[ InMapIndex ].ContainsKey( InWave ) ) return false;
		return m_ZombieWaveDatas[ InMapIndex ][ InWave ].ContainsKey( InCase );
	}

	public void SetUsed( int InMapIndex, int InWave, int InCase )
	{
		if( true == m_ZombieWaveDatas.ContainsKey( InMapIndex ) &&
			true == m_ZombieWaveDatas[ InMapIndex ].ContainsKey( InWave ) &&
			true == m_ZombieWaveDatas[ InMapIndex ][ InWave ].ContainsKey( InCase ) )
		{
			m_ZombieWaveDatas[ InMapIndex ][ InWave ][ InCase ].m_Used = true;
		}
	}

	public void ResetUsed()
	{
		foreach( int idIndex in m_ZombieWaveDatas.Keys )
		{
			foreach( int idWave in m_ZombieWaveDatas[ idIndex ].Keys )
			{
				foreach( int idCase in m_ZombieWaveDatas[ idIndex ][ idWave ].Keys )
				{
					m_ZombieWaveDatas[ idIndex ][ idWave ][ idCase ].m_Used = false;
				}
			}
		}
	}

	public void ResetUsed( int InMapIndex, int InWave )
	{
		if( true == m_ZombieWaveDatas.ContainsKey( InMapIndex ) && m_ZombieWaveDatas[ InMapIndex ].ContainsKey( InWave ) )
		{
			foreach( int idCase in m_ZombieWaveDatas[ InMapIndex ][ InWave ].Keys )
			{
				m_ZombieWaveDatas[ InMapIndex ][ InWave ][ idCase ].m_Used = false;
			}
		}
	}

	/// <summary>
	/// A wave is valid when it has at least one row.
	/// </summary>
	public bool IsValidWave( int InMapIndex, int InWave )
	{
		return ( true == m_ZombieWaveDatas.ContainsKey( InMapIndex ) && true == m_ZombieWaveDatas[ InMapIndex ].ContainsKey( InWave ) );
	}

	public int GetLastWave( int InMapIndex )
	{
		if( true == m_LastWaves.ContainsKey( InMapIndex ) ) return m_LastWaves[ InMapIndex ];

		return 0;
	}
}
