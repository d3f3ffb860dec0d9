/*
 * Builds the inherited tag-to-clip table for a weapon's Animation component. It uses master data
 * found through the sample index, adding one AnimData per tag with its clip, layer, wrap mode and
 * fade length.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSetWeaponPV : AnimationSetBase
{
	public AnimationSetWeaponPV()
	{
	}
	
	protected override void Init(int InSampleIndex)
	{
		// Without an Animation component nothing is registered and the table is not created.
		if (null == gameObject.GetComponent<Animation>())
		{
			return;
		}
		
		int nAnimationSetMasterKey = WeaponPVManager.Instance.GetAnimationSet(InSampleIndex);
		List<WeaponPVAnimationSetData> Datas = WeaponPVAnimationSetManager.Instance.GetDataList(nAnimationSetMasterKey);
		if (Datas == null)
		{
			Logger.on("[AnimationSet] DoLoadScript.datas.null");
			return;
		}
		
		if (null == m_DicAnimDatas)
		{
			m_DicAnimDatas = new Dictionary<string, AnimData>();
		}
		
		int nCount = Datas.Count;
		for (int i = 0; i < nCount; ++i)
		{
			// The first entry for a tag wins; later rows with the same tag, and tags already in
			// the table, are skipped.
			if (true == m_DicAnimDatas.ContainsKey(Datas[i].m_TagName))
			{
				continue;
			}
			
			AnimData sData = new AnimData();
			sData.name = Datas[i].m_TagName;
			// A clip name the component lacks leaves animClip null.
			sData.animClip = gameObject.GetComponent<Animation>().GetClip(Datas[i].m_AnimClipName);
			sData.layer = Datas[i].m_Layer;
			sData.wrapMode = Datas[i].m_WrapMode;
			sData.fadeLength = Datas[i].m_FadeLength;
			m_DicAnimDatas.Add(Datas[i].m_TagName, sData);
		}
	}
}
