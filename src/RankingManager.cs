/*
 * Holds one ranking list received as ShareType.S_USER_RANK_INFO entries, each copied into a
 * RankingData in arrival order. Reset clears the list before a new one is added, and GetMyData
 * returns the first entry added since then.
 */
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////

public class RankingData
{
	public int nUserNo;
	public byte byClass;
	public byte byLevel;
	public string strNickName;

	public int nWin;
	public int nLose;
	public int nKill;
	public int nDeath;

	public int nRank;
	public int nAddRank;


	public RankingData()
	{
	}


	public void Set( ShareType.S_USER_RANK_INFO InInfo )
	{
		nUserNo = InInfo.nUserNo;
		byClass = InInfo.byClass;
		byLevel = InInfo.byLevel;
		strNickName = InInfo.strNickName;

		nWin = InInfo.nWin;
		nLose = InInfo.nLose;
		nKill = InInfo.nKill;
		nDeath = InInfo.nDeath;

		nRank = InInfo.nRank;
		nAddRank = InInfo.nAddRank;
	}


	/// <summary>
	/// Copies all ten fields from InData into this instance.
	/// </summary>
	public void Copy( RankingData InData )
	{
		nUserNo = InData.nUserNo;
		byClass = InData.byClass;
		byLevel = InData.byLevel;
		strNickName = InData.strNickName;

		nWin = InData.nWin;
		nLose = InData.nLose;
		nKill = InData.nKill;
		nDeath = InData.nDeath;

		nRank = InData.nRank;
		nAddRank = InData.nAddRank;
	}
}




////////////////////////////////////////////////////////////////////////////////////////////////////

public class RankingManager : ClassSingleton<RankingManager>
{
	private List<RankingData> m_Datas = new List<RankingData>();


	public RankingManager()
	{ }

	protected override void Awake()
	{ }

	protected override void OnDestroy()
	{
		Util.DestroyList( ref m_Datas );
	}	


	public void Reset()
	{
		m_Datas.Clear();
	}


	/// <summary>
	/// No duplicate check, so the same user added twice gives two rows.
	/// </summary>
	public void Add( ShareType.S_USER_RANK_INFO InInfo )
	{
		RankingData RankingData = new RankingData();
		RankingData.Set( InInfo );

		m_Datas.Add( RankingData );
	}


	#region Set & Get
	/// <summary>
	/// Returns the live list, so changes made by a caller alter the manager's contents.
	/// </summary>
	public List<RankingData> GetData()
	{ return m_Datas; }

	public RankingData GetMyData()
	{
		// Null when the list is empty; otherwise the entry added first since the last Reset.
		if ( null == m_Datas || 1 > m_Datas.Count ) {
			return null;
		}

		return m_Datas[0];
	}
	#endregion
}
