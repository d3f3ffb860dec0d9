/*
 * Builds this actor's animation lookup from the data list for the given set index, and only when
 * the object has an Animation component. Each entry becomes an AnimData keyed by clip name. The
 * clip itself comes from the Animation component, and layer, wrap mode and fade length come from
 * the data. m_Body 2 marks the entry upper and 1 marks it lower. A clip name already in the
 * dictionary is skipped, so the first entry for a name wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSetZombie : AnimationSetBase
{
    protected override void Init(int InAnimSetIndex)
    {
        if (null == gameObject.GetComponent<Animation>())
            return;

        List<ModelAnimationSetData> datas = ModelAnimationSetManager.Instance.GetDataList(InAnimSetIndex);
        if (null == datas)
        {
            Logger.on("[AnimationSetZombie] DoLoadScript.datas.null");
            return;
        }

        if (null == m_DicAnimDatas)
            m_DicAnimDatas = new Dictionary<string, AnimData>();

        int InCount = datas.Count;
        for (int i = 0; i < InCount; ++i)
        {
            if (m_DicAnimDatas.ContainsKey(datas[i].m_AnimClipName))
                continue;

            AnimData data = new AnimData();
            data.name = datas[i].m_AnimClipName;
            data.animClip = gameObject.GetComponent<Animation>().GetClip(datas[i].m_AnimClipName);
            data.layer = datas[i].m_Layer;
            data.wrapMode = datas[i].m_WrapMode;
            data.fadeLength = datas[i].m_FadeLength;
            data.upper = (2 == datas[i].m_Body);
            data.lower = (1 == datas[i].m_Body);
            m_DicAnimDatas.Add(datas[i].m_AnimClipName, data);
        }
    }
}
