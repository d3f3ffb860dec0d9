/*
 * Loads the DamageInfo script into hit-area rows grouped by Index, then attaches the rows of one
 * Index to a model's child transforms as Box or Sphere colliders plus a DamageInfo component
 * pointing back to the actor. LoadScript must run before Apply, GetCount or GetData, because those
 * only read m_DamageInfoScript and treat an unknown Index as having no rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DamageInfoManager
{
    #region Singletone
    private static DamageInfoManager m_Instance = null;

    public static DamageInfoManager Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = new DamageInfoManager();
                if (null == m_Instance)
                    Logger.onError("failed to new DamageInfoManager");
                else
                    m_Instance.Init();
            }

            return m_Instance;
        }
    }
    #endregion

    void OnDestroy()
    {
        if (null != m_DamageInfoScript)
            m_DamageInfoScript.Clear();
    }

    #region Variables

    ParserXML								m_ParserXML;
    Dictionary<int, List<DamageInfoData>>	m_DamageInfoScript = new Dictionary<int, List<DamageInfoData>>();

    #endregion

    #region init
    void Init()
    {
        m_Instance.m_ParserXML = new ParserXML();
    }
    #endregion
    
    #region Script

    public void LoadScript()
    {
        if (null == m_ParserXML)
            return;

        if(true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("DamageInfo")))
        {
            int count = m_ParserXML.GetCount();
            for (int i = 0; i < count; ++i)
            {
                // Index, DamageRate and Radius go through int.Parse or float.Parse, so a missing
                // or non-numeric cell throws out of LoadScript; the floats use the invariant
                // culture so "0.5" reads the same under any device locale.
                int nIndex = int.Parse(m_ParserXML.GetData(i, "Index"));

                // Rows sharing an Index are appended to one list in file order: rows with Index 3,
                // 3, 5 give two rows under 3 and one under 5.
                if (false == m_DamageInfoScript.ContainsKey(nIndex))
                    m_DamageInfoScript.Add(nIndex, new List<DamageInfoData>());

                var data = new DamageInfoData();
                data.m_Index    = nIndex;
                data.m_Parent   = m_ParserXML.GetData(i, "Parent");
                data.m_Style    = m_ParserXML.GetData(i, "Style");
                data.m_DamageRate = float.Parse(m_ParserXML.GetData(i, "DamageRate"), CultureInfo.InvariantCulture);
                data.m_Center   = m_ParserXML.GetDataVector(i, "Center");
                data.m_Size     = m_ParserXML.GetDataVector(i, "Size");
                data.m_Radius   = float.Parse(m_ParserXML.GetData(i, "Radius"), CultureInfo.InvariantCulture);

                m_DamageInfoScript[nIndex].Add(data);
            }
        }

        m_ParserXML.Clear();
    }

    public int GetCount(int InIndex)
    {
        if (true == m_DamageInfoScript.ContainsKey(InIndex))
            return m_DamageInfoScript[InIndex].Count;

        return 0;
    }

    /// <summary>
    /// Returns null for an unknown Index or an InOrder at or past the row count; InOrder must not
    /// be negative, since only the upper bound is checked.
    /// </summary>
    public DamageInfoData GetData(int InIndex, int InOrder)
    {
        if (true == m_DamageInfoScript.ContainsKey(InIndex))
        {
            if (m_DamageInfoScript[InIndex].Count > InOrder)
            {
                return m_DamageInfoScript[InIndex][InOrder];
            }
        }

        return null;
    }
    #endregion
    
    #region Func

    // InIndex 에 해당하는 DamageInfo 를 InActor 의 InModelObj 에 붙힌다
    // OutCollider = 어뷰징 체크를 용이하게 만들기 위해 만든 임시 목록.
    // 사용자는 입력하지 않아도 됨 (임시 공간을 만들어서 목록만 작성함으로 큰 CPU 과부하는 걸리지 않음)
    public void Apply(Actor InActor, GameObject InModelObj, int InIndex, ref List<Collider> OutCollider)
    {
        if (null == InActor || null == InModelObj || false == m_DamageInfoScript.ContainsKey(InIndex))
        {
            Logger.onError("[DamageInfoManager] Apply.InActor.null or InModelObj.null or InIndex." + InIndex.ToString());
            return;
        }

        // A null list is replaced with a new one handed back through ref; colliders are appended
        // after any entries the caller's list already holds.
        if (null == OutCollider)
            OutCollider = new List<Collider>();

        int count = GetCount(InIndex);
        for (int i = 0; i < count; ++i)
        {
            DamageInfoData data = GetData(InIndex, i);
            if (null == data)
                continue;

            // Parent is a path relative to the model root, as Transform.Find takes it; a row whose
            // path is not found gets no collider and no DamageInfo.
            Transform trParent = InModelObj.transform.Find(data.m_Parent);
            if (null == trParent)
                continue;

            GameObject goParent = trParent.gameObject;

            // 콜라이더 추가
            if ("Box" == data.m_Style)
            {
                // Style picks the collider: "Box" uses Center and Size, "Sphere" uses Center and
                // Radius, and any other Style adds no collider but still sets DamageInfo. Each
                // Apply call adds new collider components.
                BoxCollider collider = goParent.AddComponent<BoxCollider>();
                if(null != collider)
                {
                    collider.center = data.m_Center;
                    collider.size   = data.m_Size;

                    OutCollider.Add(collider);  // 임시 (어뷰징 체크 용이)
                }
            }
            else if ("Sphere" == data.m_Style)
            {
                SphereCollider collider = goParent.AddComponent<SphereCollider>();
                if(null != collider)
                {
                    collider.center = data.m_Center;
                    collider.radius = data.m_Radius;

                    OutCollider.Add(collider); // 임시 (어뷰징 체크 용이)
                }
            }

            // damage info 추가
            DamageInfo component = goParent.GetComponent<DamageInfo>();
            // One DamageInfo is reused per parent object, so two rows on the same Parent leave the
            // later row's DamageRate.
            if (null == component)
                component = goParent.AddComponent<DamageInfo>();

            if (null != component)
            {
                component.m_Actor = InActor;

                component.m_DamageRate = data.m_DamageRate;
                // A case-sensitive substring test on the whole Parent path: "Spine/Head" sets it,
                // "spine/head" does not.
                component.m_IsHead = data.m_Parent.Contains("Head"); // 머리 파츠면 특정 확률로 헤드 샷이 발동함
            }
        }
    }
    #endregion
}
