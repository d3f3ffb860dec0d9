using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Client copy of one mission step; byStep identifies the mission inside MissionManager.
/// </summary>
public class MissionData
{
	public byte		byStep;				// 미션 단계
	public int      nNow;				// 미션 진행도.
	public int      nGoal;				// 미션 목표 값.

	public byte		byItemType;			// 미션 보상 아이템 종류 (DB에 보관된 아이템 정보 참조) 
	public int      nItemCode;			// 미션 보상 아이템 번호.
	public byte     byItemPeriod;		// 미션 보상 아이템 기간제 타입 (gun_basic.optionuse 보고 정의)
	public int      nItemCount;			// 보상 갯수.

	public int      nRemainSecond;		// 미션 단계 남은 시간. 

	public MissionData()
	{
		byStep			= 0;		// 미션 단계
		nNow			= 0;				// 미션 진행도.
		nGoal			= 0;				// 미션 목표 값.

		byItemType		= 0;			// 미션 보상 아이템 종류
		nItemCode		= 0;			// 미션 보상 아이템 번호.
		byItemPeriod	= 0;		// 미션 보상 아이템 기간제 타입
		nItemCount		= 0;			// 보상 갯수.

		nRemainSecond	= 0;		// 미션 단계 남은 시간. 
	}

	public void Set(ShareType.S_MISSION_INFO InInfo)
	{
		byStep			= InInfo.byStep;
		nNow			= InInfo.nNow;
		nGoal			= InInfo.nGoal;
		byItemType		= InInfo.byItemType;
		nItemCode		= InInfo.nItemCode;
		byItemPeriod	= InInfo.byItemPeriod;
		nItemCount		= InInfo.nItemCount;
		nRemainSecond	= InInfo.nRemainSecond;
	}

	/// <summary>
	/// Partial update: reward and goal fields keep their earlier values.
	/// </summary>
	public void Set(ShareType.S_MISSION_UPDATE_INFO InInfo)
	{
		byStep			= InInfo.byStep;
		nNow			= InInfo.nNow;
		nRemainSecond	= InInfo.nRemainSecond;
	}
};

/// <summary>
/// Orders missions by byStep ascending; a null on either side compares as equal.
/// </summary>
public class MissionSort: IComparer<MissionData>
{
	//오름차순
	public int Compare(MissionData InLeft, MissionData InRight)
	{
		if(null == InLeft || null == InRight)
		{
			return 0;
		}

		if(InLeft.byStep > InRight.byStep)
		{
			return 1;
		}
		else if(InLeft.byStep < InRight.byStep)
		{
			return -1;
		}

		return 0;
	}
}
