/*
 * Loads zombie type data from the "ZombieInfo" script asset into a table keyed by the row's
 * `Index` column, and hands out the stored objects by index. `Awake` creates the parser that
 * `LoadScript` needs. `LoadScript` runs its body only once, because `m_IsLoaded` is set at the end
 * even when the asset fails to load. `GetData` returns null for an index with no row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////
// 좀비 기본 정보 매니져(구조. 클라이언트 ver.5256)
//////////////////////////////////////////////////////////////////////////
public class ZombieInfoManager : ClassSingleton<ZombieInfoManager>
{
	private ParserXML							m_ParserXML		= null;
	/// <summary>
	/// Once set, later `LoadScript` calls return at once, so reloading changed data would need this
	/// flag reset.
	/// </summary>
	private bool								m_IsLoaded		= false;
	
	private Dictionary<int, ZombieInfoData>		m_ZombieInfoDatas = new Dictionary<int, ZombieInfoData>();
	
	protected override void Awake()
	{
		m_ParserXML = new ParserXML();
	}
	
	protected override void OnDestroy()
	{
		Util.DestroyDictionary(ref m_ZombieInfoDatas);
		m_ParserXML = null;
	}
	
	//////////////////////////////////////////////////////////////////////////
	public void LoadScript()
	{
		// The parser exists only after `Awake` and is nulled in `OnDestroy`.
		if( m_ParserXML == null)
			return;
		if( m_IsLoaded == true)
			return;
		
		if( m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("ZombieInfo")) )
		{			
			int nCount = m_ParserXML.GetCount();
			for( int n = 0 ; n < nCount ; n++ )
			{
				// `int.Parse` throws on a non-integer `Index`. That stops the load and leaves
				// `m_IsLoaded` false, so a later call tries again.
				int nIdx = int.Parse(m_ParserXML.GetData(n, "Index"));
				
				// A repeated `Index` reuses the first object, and the later row's values overwrite
				// it.
				if( m_ZombieInfoDatas.ContainsKey(nIdx) == false )
				{
					m_ZombieInfoDatas.Add(nIdx, new ZombieInfoData());
					m_ZombieInfoDatas[nIdx].m_Index = nIdx;
				}
				
				m_ZombieInfoDatas[nIdx].m_ModelIndex			= m_ParserXML.GetDataInt(n, "ZombieModelIndex");
				m_ZombieInfoDatas[nIdx].m_Grade					= m_ParserXML.GetDataInt(n, "Grade");
				m_ZombieInfoDatas[nIdx].m_BaseHealth			= m_ParserXML.GetDataInt(n, "Health");
				m_ZombieInfoDatas[nIdx].m_WalkSpeed				= m_ParserXML.GetDataFloat(n, "WalkSpeed");
				m_ZombieInfoDatas[nIdx].m_WalkAnimRate			= m_ParserXML.GetDataFloat(n, "WalkAnimRate");
				m_ZombieInfoDatas[nIdx].m_RunSpeed				= m_ParserXML.GetDataFloat(n, "RunSpeed");
				m_ZombieInfoDatas[nIdx].m_RunAnimRate			= m_ParserXML.GetDataFloat(n, "RunAnimRate");
				// The flag columns are read as integers, where 0 gives false and any other value
				// gives true. For example, 2 gives true.
				m_ZombieInfoDatas[nIdx].m_Offensive				= Convert.ToBoolean(m_ParserXML.GetDataInt(n, "Offensive"));
				m_ZombieInfoDatas[nIdx].m_Explosion				= Convert.ToBoolean(m_ParserXML.GetDataInt(n, "Explosion"));
				m_ZombieInfoDatas[nIdx].m_ShowRecoil			= Convert.ToBoolean(m_ParserXML.GetDataInt(n, "ShowRecoil"));
				m_ZombieInfoDatas[nIdx].m_SearchRange			= m_ParserXML.GetDataFloat(n, "SearchRange");
				m_ZombieInfoDatas[nIdx].m_AttackRange			= m_ParserXML.GetDataFloat(n, "AttackRange");
				m_ZombieInfoDatas[nIdx].m_BoomRange				= m_ParserXML.GetDataFloat(n, "BoomRange");
				m_ZombieInfoDatas[nIdx].m_Damage				= m_ParserXML.GetDataInt(n, "Damage");
				m_ZombieInfoDatas[nIdx].m_RespawnShield			= m_ParserXML.GetDataFloat(n, "RespawnShield");
				m_ZombieInfoDatas[nIdx].m_RevivalCount			= m_ParserXML.GetDataInt(n, "RevivalCount");
				// Only the y and z parts of this vector are used, by `GetRevivalTime`.
				m_ZombieInfoDatas[nIdx].m_RevivalTime			= m_ParserXML.GetDataVector(n, "RevivalTime");
				m_ZombieInfoDatas[nIdx].m_RespawnSpeedRate		= m_ParserXML.GetDataFloat(n, "RespawnSpeedRate");
				m_ZombieInfoDatas[nIdx].m_ReadyExplosionTime	= m_ParserXML.GetDataFloat(n, "ReadyExplosionTime");
			}
		}
		
		m_ParserXML.Clear();		
		// This is set even when `Load` failed, so an empty table stays empty for the rest of the
		// manager's life.
		m_IsLoaded = true;
	}
	
	//////////////////////////////////////////////////////////////////////////
	public ZombieInfoData GetData(int InIndex)
	{
		if( m_ZombieInfoDatas.ContainsKey(InIndex))
		{
			// Returns the stored object, not a copy, so changes made by callers show up for every
			// later caller.
			return m_ZombieInfoDatas[InIndex];
		}
		
		return null;
	}
}
