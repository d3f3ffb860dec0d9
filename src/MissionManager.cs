/*
 * Keeps the player's missions in a list sorted ascending by step. Add inserts or overwrites a
 * whole mission for its step. Set refreshes progress and remaining time for a step already
 * present, and Del removes one entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : ClassSingleton<MissionManager>
{
	List<MissionData> m_Missions = new List<MissionData>();
	
	protected override void Awake()
	{

	}

	protected override void OnDestroy()
	{
		Util.DestroyList(ref m_Missions);
	}

	/// <summary>
	/// A matching step is overwritten in place and the method returns early; otherwise a new entry
	/// is appended and the list is re-sorted.
	/// </summary>
	public void Add(ShareType.S_MISSION_INFO InMissionInfo)
	{
		if(null == m_Missions)
		{
			return;
		}

		//이미 있으면 갱신
		{
			for(int i = 0, nLength = m_Missions.Count; i < nLength; ++i)
			{
				if(InMissionInfo.byStep == m_Missions[i].byStep)
				{   
					m_Missions[i].Set(InMissionInfo);
					return;
				}
			}
		}

        //추가
        MissionData NewMissionData = new MissionData();
		NewMissionData.Set(InMissionInfo);
		m_Missions.Add(NewMissionData);

        m_Missions.Sort(new MissionSort());
    }

	/// <summary>
	/// A step that is not in the list is ignored.
	/// </summary>
	public void Set(ShareType.S_MISSION_UPDATE_INFO InMissionInfo)
	{
		if(null == m_Missions)
		{
			return;
		}

		//만료 시간 갱신.
		for(int i = 0, nLength = m_Missions.Count; i < nLength; ++i)
		{
			if(InMissionInfo.byStep == m_Missions[i].byStep)
			{   
				m_Missions[i].Set(InMissionInfo);
				break;
			}
		}

		m_Missions.Sort(new MissionSort());
    }

	public void Del(byte InStep)
	{
		if(null == m_Missions)
		{
			return;
		}

		// Only the first entry with this step is removed.
		for(int i = 0, nLength = m_Missions.Count; i < nLength; ++i)
		{
			if(InStep == m_Missions[i].byStep)
			{   
				m_Missions.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Returns the live list, so changes the caller makes alter the manager's state.
	/// </summary>
	public List<MissionData> GetData()
	{
		return m_Missions;
	}

	public int GetCount()
	{
		if(null == m_Missions)
		{
			return 0;
		}
		else
		{
			return m_Missions.Count;
		}
	}
}
