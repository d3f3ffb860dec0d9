/*
 * Fills the tag table from the Battle animation set list, using each entry's clip name as both tag
 * and clip, so Play and IsPlaying on this set take raw clip names. It ignores InSampleIndex and
 * adds nothing when there is no Animation component or the list is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSetCharacter : AnimationSetBase
{
    // ============================================================================================
    protected override void Init(int InSampleIndex)
    {
        if (null == gameObject.GetComponent<Animation>())
        {
            return;
        }

        List<ModelAnimationSetData> datas = ModelAnimationSetManager.Instance.GetDataList((int)ModelAnimationSetManager.KindOf.Battle);
        if (null == datas)
        {
            Logger.on("[AnimationSetCharacter] DoLoadScript.datas.null");
            return;
        }

        if (null == m_DicAnimDatas)
        {
            m_DicAnimDatas = new Dictionary<string, AnimData>();
        }

        for (int i = 0, count = datas.Count; i < count; ++i)
        {
            // The first entry for a clip name wins, and entries left by an earlier Sampling call
            // are kept.
            if (true == m_DicAnimDatas.ContainsKey(datas[i].m_AnimClipName))
            {
                continue;
            }

            AnimData data = new AnimData();
            data.name = datas[i].m_AnimClipName;
            data.animClip = gameObject.GetComponent<Animation>().GetClip(datas[i].m_AnimClipName);
            data.layer = datas[i].m_Layer;
            data.wrapMode = datas[i].m_WrapMode;
            data.fadeLength = datas[i].m_FadeLength;
            // m_Body 2 marks an upper-body clip and 1 a lower-body clip; any other value marks
            // neither.
            data.upper = (2 == datas[i].m_Body) ? true : false;
            data.lower = (1 == datas[i].m_Body) ? true : false;
            m_DicAnimDatas.Add(datas[i].m_AnimClipName, data);
        }
    }
}
