/*
 * Holds blocked users in memory, keyed by user number. Adding a number that is already present
 * keeps the first nickname. Removing an unknown number does nothing. GetData returns the live
 * dictionary, so callers see later edits and can change it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockUserData
{
	public int m_UserNo = 0;
	public string m_Nickname = null;

	public BlockUserData(){}
}

public class BlockUserManager : ClassSingleton<BlockUserManager>
{
	private Dictionary<int, BlockUserData> m_Datas = new Dictionary<int, BlockUserData>();

	public BlockUserManager()
	{
	}

	protected override void Awake()
	{

	}

	protected override void OnDestroy()
	{
		m_Datas.Clear();
		m_Datas = null;
	}

	public void Add(int InUserNo, string InNickname)
	{
		if (true == m_Datas.ContainsKey(InUserNo))
			return;

		BlockUserData blockUserData = new BlockUserData();
		blockUserData.m_UserNo = InUserNo;
		blockUserData.m_Nickname = InNickname;

		m_Datas.Add(InUserNo, blockUserData);
	}

	public void Del(int InUserNo)
	{
		if (false == m_Datas.ContainsKey(InUserNo))
			return;

		m_Datas.Remove(InUserNo);
	}

	public Dictionary<int, BlockUserData> GetData()
	{
		return m_Datas;
	}
}
