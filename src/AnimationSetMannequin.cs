/*
 * Fills the tag table with just two lobby clips for the weapon chosen by InSampleIndex. The prefab
 * name from WeaponPVManager is wrapped so that a prefab name P gives "_P_rotation" and "_P_touch",
 * and both are looked up in the Lobby set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSetMannequin : AnimationSetBase
{
    // ============================================================================================
    protected override void Init(int InSampleIndex)
    {
        if (null == gameObject.GetComponent<Animation>())
        {
            return;
        }

        string prefabName = WeaponPVManager.Instance.GetPrefabName(InSampleIndex);
        ModelAnimationSetData[] weaponData = new ModelAnimationSetData[2];
        weaponData[0] = ModelAnimationSetManager.Instance.GetData((int)ModelAnimationSetManager.KindOf.Lobby, "_" + prefabName + "_rotation");
        weaponData[1] = ModelAnimationSetManager.Instance.GetData((int)ModelAnimationSetManager.KindOf.Lobby, "_" + prefabName + "_touch");

        // Both entries must exist. If either lookup fails, nothing is added, not even the one that
        // was found.
        if (null == weaponData[0] || null == weaponData[1])
        {
            return;
        }

        if (null == m_DicAnimDatas)
        {
            m_DicAnimDatas = new Dictionary<string, AnimData>();
        }

        for (int i = 0, count = weaponData.Length; i < count; ++i)
        {
            if (true == m_DicAnimDatas.ContainsKey(weaponData[i].m_AnimClipName))
            {
                continue;
            }

            AnimData data = new AnimData();
            data.name = weaponData[i].m_AnimClipName;
            data.animClip = gameObject.GetComponent<Animation>().GetClip(weaponData[i].m_AnimClipName);
            data.layer = weaponData[i].m_Layer;
            data.wrapMode = weaponData[i].m_WrapMode;
            // The fade is forced to zero whatever the data says, so Play switches these clips
            // without a blend.
            data.fadeLength = 0.0f;
            data.upper = (2 == weaponData[i].m_Body) ? true : false;
            data.lower = (1 == weaponData[i].m_Body) ? true : false;
            m_DicAnimDatas.Add(weaponData[i].m_AnimClipName, data);
        }
    }
}
