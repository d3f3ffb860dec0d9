/*
 * Loads the MapInfo table into two lookups and answers map queries for game modes. A lazily
 * created singleton holds a parser, and LoadScript must run before any getter returns data.
 * LoadScript turns each row marked as used into a MapInfoData keyed by its Index. It also appends
 * that same object to a list for its GameType, in row order. Getters read either the index lookup
 * or the per-mode list, and return null, 0 or an empty string when a key or position is absent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region MapInfoManager
public class MapInfoManager
{
    #region public var function..
    /// <summary>
    /// Creating the instance on first access also runs Init, so the parser exists before LoadScript
    /// is called.
    /// </summary>
    public static MapInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MapInfoManager();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new MapInfoManager");
                    return null;
                }

                m_Instance.Init();
            }

            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_MapInfoScript.Clear();
        m_ModeList.Clear();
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
        if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("MapInfo")))
        {
            int nCount = m_ParserXML.GetCount();
            for (int i = 0; i < nCount; ++i)
            {
                // Any nonzero Used value counts as enabled; only 0 skips the row.
                bool used = (0 == m_ParserXML.GetDataInt(i, "Used")) ? false : true;

                if (!used)
                {
                    continue;
                }

                // Index is parsed as a byte, so non-numeric text or values outside 0 to 255 throw;
                // the byte then widens to the int dictionary key.
                byte uniqueKey = byte.Parse(m_ParserXML.GetData(i, "Index"));
                // A repeated Index reuses the existing object, so a later row overwrites the
                // fields an earlier one set.
                if (!m_MapInfoScript.ContainsKey(uniqueKey))
                {
                    m_MapInfoScript.Add(uniqueKey, new MapInfoData());
                }

                m_MapInfoScript[uniqueKey].m_Index = uniqueKey;
                m_MapInfoScript[uniqueKey].m_MapNameIndex = m_ParserXML.GetDataInt(i, "MapNameIndex");
                m_MapInfoScript[uniqueKey].m_PrefabName = m_ParserXML.GetData(i, "PrefabName");
                m_MapInfoScript[uniqueKey].m_ThumbnailIndex = m_ParserXML.GetDataInt(i, "ThumbnailIndex");
                m_MapInfoScript[uniqueKey].m_RenderSettingIndex = m_ParserXML.GetDataInt(i, "RenderSettingIndex");
                m_MapInfoScript[uniqueKey].m_GameType = GlobalValue.GetGameTypeFromString(m_ParserXML.GetData(i, "ModeType"));
                m_MapInfoScript[uniqueKey].m_ModeNameIndex = m_ParserXML.GetDataInt(i, "ModeNameIndex");
                m_MapInfoScript[uniqueKey].m_ModeGoalIndex = m_ParserXML.GetDataInt(i, "ModeGoalIndex");

                // The mode list holds the same object as the index lookup. Its positions, the
                // Order used by GetDataByGameTypeAndOrder, follow the file's order among used
                // rows.
                if (false == m_ModeList.ContainsKey(m_MapInfoScript[uniqueKey].m_GameType))
                {
                    m_ModeList.Add(m_MapInfoScript[uniqueKey].m_GameType, new List<MapInfoData>());
                }
                m_ModeList[m_MapInfoScript[uniqueKey].m_GameType].Add(m_MapInfoScript[uniqueKey]);

                m_MapInfoScript[uniqueKey].m_MinimapCenter = m_ParserXML.GetDataVector(i, "MMCenter");
                m_MapInfoScript[uniqueKey].m_MinimapRate = m_ParserXML.GetDataFloat(i, "MMRate");
                m_MapInfoScript[uniqueKey].m_MinimapTXScale = m_ParserXML.GetDataVector(i, "MMTXScale");
            }
        }

        // The parser is cleared whether or not Load succeeded, so it holds no rows after this
        // call.
        m_ParserXML.Clear();
    }

    public int GetCount()
    {
        return m_MapInfoScript.Count;
    }

    //Map Index로 가져옴
    public MapInfoData GetData(int InMapIndex)
    {
        if (true == m_MapInfoScript.ContainsKey(InMapIndex))
        {
            return m_MapInfoScript[InMapIndex];
        }

        return null;
    }

    public int GetModeNameIndex(int InMapIndex)
    {
        if (true == m_MapInfoScript.ContainsKey(InMapIndex))
        {
            return m_MapInfoScript[InMapIndex].m_ModeNameIndex;
        }

        return 0;
    }

    /// <summary>
    /// InOrder is a zero-based position in the mode's list; negative or too-large values give null
    /// instead of throwing.
    /// </summary>
    public MapInfoData GetDataByGameTypeAndOrder(GameType InGameType, int InOrder)
    {
        if (true == m_ModeList.ContainsKey(InGameType)
            && 0 <= InOrder && m_ModeList[InGameType].Count > InOrder)
        {
            return m_ModeList[InGameType][InOrder];
        }

        return null;
    }

    public int GetMapCountByGameType(GameType InGameType)
    {
        if (true == m_ModeList.ContainsKey(InGameType))
        {
            return m_ModeList[InGameType].Count;
        }

        return 0;
    }

    //해당 GameType, MapIndex에 따른 맵 이름을 return한다.
    public string GetMapNameByGameType(GameType InGameType, int MapIndex)
    {
        // Scans the mode's list for the entry whose Index equals MapIndex and returns that entry's
        // PrefabName. An empty string means the index is not in that mode.
        string output = string.Empty;

        for (int i = 0; i < GetMapCountByGameType(InGameType); ++i)
        {
            if (MapIndex == GetDataByGameTypeAndOrder(InGameType, i).m_Index)
            {
                output = GetDataByGameTypeAndOrder(InGameType, i).m_PrefabName;
                break;
            }
        }


        return output;
    }

    //해당 GameType에 따른 맵을 랜덤으로 return한다.
    public int GetMapIndexByGameType(GameType InGameType)
    {
        // Range with int arguments excludes the upper bound, so with 3 maps it picks 0, 1 or 2.
        // With no maps it gives 0, the lookup below returns null, and the method returns 2.
        int randomIndex = UnityEngine.Random.Range(0, GetMapCountByGameType(InGameType));

        MapInfoData temp = GetDataByGameTypeAndOrder(InGameType, randomIndex);
        if (temp != null)
        {
            return temp.m_Index;
        }

        return 2;
    }
    #endregion

    #region private var function..
    ParserXML m_ParserXML;
    Dictionary<int, MapInfoData> m_MapInfoScript = new Dictionary<int, MapInfoData>();
    Dictionary<GameType, List<MapInfoData>> m_ModeList = new Dictionary<GameType, List<MapInfoData>>();

    //static document instance variable.
    static MapInfoManager m_Instance = null;
    #endregion
}
#endregion
