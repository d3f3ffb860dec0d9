/*
 * Loads the Models table into a dictionary of ModelData keyed by each row's Index and answers
 * per-model lookups. Instance lazily builds the singleton and its parser, and LoadScript must run
 * before the getters return loaded values. Each getter checks the key first and falls back to a
 * fixed default for unknown keys: null prefab, TeamType.LAST, false, 0 or "00". A repeated Index
 * updates the same entry, so the last such row's fields win.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// m_TeamType and m_ImageIndex start at the same values the manager's getters return for an unknown
/// model.
/// </summary>
public class ModelData
{
    public int m_Index;
    public bool m_IsWoman;
    public int m_DamageInfo;
    public int m_NameIndex;
    public int m_SpecialFlag;
    public string m_PrefabName = string.Empty;
    public TeamType m_TeamType = TeamType.LAST;
    public string m_ImageIndex = "00";
}

#region ModelManager
public class ModelManager
{
    #region public var function..
    public static ModelManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ModelManager();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new ModelManager");
                    return null;
                }

                m_Instance.Init();
            }

            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_ModelDatas.Clear();
    }

    void Init()
    {
        //컨테이너 생성
        m_Instance.m_ParserXML = new ParserXML();
    }

    public void LoadScript()
    {
        if (m_ParserXML == null)
        {
            return;
        }

        //로딩
        if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("Models")))
        {
            int nCount = m_ParserXML.GetCount();
            for (int i = 0; i < nCount; ++i)
            {
                //캐릭터 Index
                int uniqueKey = int.Parse(m_ParserXML.GetData(i, "Index"));

                // m_Index is set only when the entry is first created; the fields below are
                // overwritten by every row carrying that Index.
                if (false == m_ModelDatas.ContainsKey(uniqueKey))
                {
                    m_ModelDatas.Add(uniqueKey, new ModelData());

                    m_ModelDatas[uniqueKey].m_Index = uniqueKey;
                }

                m_ModelDatas[uniqueKey].m_PrefabName = m_ParserXML.GetData(i, "PrefabName");
                // The row's integer is cast straight to TeamType.
                m_ModelDatas[uniqueKey].m_TeamType = (TeamType)m_ParserXML.GetDataInt(i, "TeamType");
                // Only the exact string 0 makes a model not a woman; any other text, including 1
                // or an empty value, sets true.
                m_ModelDatas[uniqueKey].m_IsWoman = ("0" == m_ParserXML.GetData(i, "IsWoman")) ? false : true;
                m_ModelDatas[uniqueKey].m_DamageInfo = m_ParserXML.GetDataInt(i, "DamageInfo");
                m_ModelDatas[uniqueKey].m_NameIndex = m_ParserXML.GetDataInt(i, "NameIndex");
                m_ModelDatas[uniqueKey].m_ImageIndex = m_ParserXML.GetData(i, "ImageIndex");
                m_ModelDatas[uniqueKey].m_SpecialFlag = m_ParserXML.GetDataInt(i, "SpecialFlag");
            }
        }

        // The parser is cleared after loading whether or not Load succeeded.
        m_ParserXML.Clear();
    }


    /// <summary>
    /// Tells whether a model with this index was loaded; the other getters return defaults instead
    /// of failing for unknown keys.
    /// </summary>
    public bool IsValidKey(int InKey)
    {
        return m_ModelDatas.ContainsKey(InKey);
    }


    /// <summary>
    /// Copies every loaded Index into a new array sized to the dictionary, in the dictionary's
    /// enumeration order with no sorting.
    /// </summary>
    public int[] GetItemCodeArray()
    {
        int count = m_ModelDatas.Count;
        int[] output = new int[count];

        int index = 0;
        foreach (int key in m_ModelDatas.Keys)
        {
            output[index++] = key;
        }

        return output;
    }

    /// <summary>
    /// Returns null for an unknown model, which callers can tell apart from a loaded row whose
    /// PrefabName is empty.
    /// </summary>
    public string GetPrefabName(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_PrefabName;
        }

        return null;
    }

    public TeamType GetTeamType(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_TeamType;
        }

        return TeamType.LAST;
    }

    public bool IsWoman(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_IsWoman;
        }

        return false;
    }

    public int GetDamageInfo(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_DamageInfo;
        }

        return 0;
    }

    public int GetNameIndex(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_NameIndex;
        }

        return 0;
    }

    public string GetImageIndex(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_ImageIndex;
        }

        return "00";
    }

    public int GetSpecialFlag(int InItemCode)
    {
        if (m_ModelDatas.ContainsKey(InItemCode))
        {
            return m_ModelDatas[InItemCode].m_SpecialFlag;
        }

        return 0;
    }
    #endregion

    #region private var function..
    ParserXML m_ParserXML;
    Dictionary<int, ModelData> m_ModelDatas = new Dictionary<int, ModelData>();

    //static document instance variable.
    static ModelManager m_Instance = null;
    #endregion
}
#endregion
