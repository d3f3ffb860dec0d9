/*
 * Loads the zombie model table from the "ZombieModels" text asset into a dictionary keyed by
 * Index, once per manager, and answers lookups from it. LoadScript must run before GetData or
 * GetHeadType return anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieModelData
{
	public int					m_Index = 0;
	public string				m_PrefabName = string.Empty;
	public string				m_MaterialName = string.Empty;
	public int					m_Type = 0;
	public int					m_AnimSetIndex = 0;
	public int					m_DamageInfo = 0;
	public int					m_NameIndex = 0;
}

public class ZombieModelManager : ClassSingleton< ZombieModelManager >
{
	/// <summary>
	/// Created in Awake; LoadScript does nothing while it is null.
	/// </summary>
	ParserXML							m_ParserXML = null;
	bool								m_IsLoaded = false;

	Dictionary< int, ZombieModelData >	m_ZombieModelDatas = new Dictionary< int, ZombieModelData >();

	protected override void Awake()
	{
		m_ParserXML = new ParserXML();
	}

	protected override void OnDestroy()
	{
		Util.DestroyDictionary< int, ZombieModelData >( ref m_ZombieModelDatas );
		m_ParserXML = null;
	}

	public void LoadScript()
	{
		if( null == m_ParserXML ) return;
		// The table is read once; later calls return at once, even if the first parse failed.
		if( true == m_IsLoaded ) return;

		if( true == m_ParserXML.Load( ScriptManager.Instance.GetTextAsset( "ZombieModels" ) ) )
		{
			int count = m_ParserXML.GetCount();
			for( int i = 0; i < count; ++i )
			{
				// int.Parse throws on a missing or non-numeric Index. Rows that share an Index
				// merge into one entry, and later rows overwrite its fields.
				int index = int.Parse( m_ParserXML.GetData( i, "Index" ) );
				if( false == m_ZombieModelDatas.ContainsKey( index ) )
				{
					m_ZombieModelDatas.Add( index, new ZombieModelData() );
					m_ZombieModelDatas[ index ].m_Index = index;
				}

				m_ZombieModelDatas[ index ].m_PrefabName = m_ParserXML.GetData( i, "PrefabName" );
				m_ZombieModelDatas[ index ].m_MaterialName = m_ParserXML.GetData( i, "MaterialName" );
				m_ZombieModelDatas[ index ].m_Type = m_ParserXML.GetDataInt( i, "Type" );
				m_ZombieModelDatas[ index ].m_AnimSetIndex = m_ParserXML.GetDataInt( i, "AnimSetIndex" );
				m_ZombieModelDatas[ index ].m_DamageInfo = m_ParserXML.GetDataInt( i, "DamageInfo" );
				m_ZombieModelDatas[ index ].m_NameIndex = m_ParserXML.GetDataInt( i, "NameIndex" );
			}
		}
		m_ParserXML.Clear();

		m_IsLoaded = true;
	}

	public ZombieModelData GetData( int InIndex )
	{
		if( true == m_ZombieModelDatas.ContainsKey( InIndex ) )
		{
			return m_ZombieModelDatas[ InIndex ];
		}
		
		return null;
	}

	public string GetHeadType( int InIndex )
	{
		if( true == m_ZombieModelDatas.ContainsKey( InIndex ) )
		{
			// Type 0 gives "M" and any other type gives "W"; an unknown index gives an empty
			// string.
			return ( 0 == m_ZombieModelDatas[ InIndex ].m_Type ) ? "M" : "W";
		}

		return string.Empty;
	}
}
