/*
 * Keeps a list of named server endpoints, each a name, an IP string and a port, added one at a
 * time and looked up by exact name.
 */
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class RegionData
{
	public string m_Name;
	public string m_IP;
	public int m_Port;


	public RegionData()
	{
	}


	public void Set(string InName, string InIP, int InPort)
	{
		m_Name = InName;
		m_IP = InIP;
		m_Port = InPort;
	}
}






////////////////////////////////////////////////////////////////////////////////////////////////////

public class RegionManager : ClassSingleton<RegionManager>
{
	private List<RegionData> m_Datas = new List<RegionData>();


	public RegionManager()
	{ }

	protected override void Awake()
	{ }

	protected override void OnDestroy()
	{
		Reset();
	}	


	public void Reset()
	{
		if ( null != m_Datas ) {
			m_Datas.Clear();
		}
	}


	public void Add( string InName, string InIP, int InPort )
	{
		// No duplicate check: a second entry with the same name is stored but never returned by
		// the name lookup.
		RegionData RegionData = new RegionData();
		RegionData.Set( InName, InIP, InPort );

		m_Datas.Add( RegionData );
	}


	public int GetCount()
	{
		return ( null != m_Datas ) ? m_Datas.Count : 0;
	}


	public RegionData GetData( string InRegionName )
	{
		// A null or empty name returns null without searching.
		if ( string.IsNullOrEmpty( InRegionName ) || null == m_Datas ) {
			return null;
		}

		for ( int i = m_Datas.Count, j = 0; j < i; ++j ) {
			// Exact, case-sensitive match, and the first entry with that name wins.
			if ( InRegionName == m_Datas[j].m_Name ) {
				return m_Datas[j];
			}
		}

		return null;
	}

	#region Set & Get
	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<RegionData> GetData()
	{ return m_Datas; }
	#endregion
}
