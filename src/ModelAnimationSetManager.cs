/*
 * Loads the ModelsAnimationSet table and groups its animation settings by an integer kind.
 * Instance creates the singleton and its parser, and LoadScript must then run to fill the groups.
 * Each row becomes a new ModelAnimationSetData appended to the list for its KindOf, in file order.
 * GetDataList hands back a whole group, and GetData finds a single clip within one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelAnimationSetData
{
    public int m_KindOf;
    public int m_Body;
    public WrapMode m_WrapMode;
    public int m_Layer;
    public float m_FadeLength;
    public string m_AnimClipName = string.Empty;
}

#region ModelAnimationSetManager
public class ModelAnimationSetManager
{
    #region public var function..

    public enum KindOf
    {
        Battle,
        Lobby,
        M_Zombie,
        W_Zombie,
    };

    public static ModelAnimationSetManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ModelAnimationSetManager();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new ModelAnimationSetManager");
                    return null;
                }

                m_Instance.Init();
            }

            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_Datas.Clear();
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
        if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("ModelsAnimationSet")))
        {
            int nCount = m_ParserXML.GetCount();
            for (int i = 0; i < nCount; ++i)
            {
                // KindOf is parsed with int.Parse, so a missing or non-numeric value throws out of
                // the load loop.
                int kindOf = int.Parse(m_ParserXML.GetData(i, "KindOf"));

                if (false == m_Datas.ContainsKey(kindOf))
                {
                    m_Datas.Add(kindOf, new List<ModelAnimationSetData>());
                }

                // Every row makes a new object, so duplicate clip names within a kind are all
                // kept.
                ModelAnimationSetData temp = new ModelAnimationSetData();

                temp.m_KindOf = kindOf;
                temp.m_AnimClipName = m_ParserXML.GetData(i, "AnimClip");
                temp.m_Body = m_ParserXML.GetDataInt(i, "Body");
                // The stored integer is taken as the numeric value of Unity's WrapMode enum.
                temp.m_WrapMode = (WrapMode)m_ParserXML.GetDataInt(i, "WrapMode");
                temp.m_Layer = m_ParserXML.GetDataInt(i, "Layer");
                temp.m_FadeLength = m_ParserXML.GetDataFloat(i, "FadeLength");

                m_Datas[kindOf].Add(temp);
            }
        }

        // The parser is cleared even when Load failed, so its rows do not outlive this call.
        m_ParserXML.Clear();
    }

    //해당 KindOf에 해당하는 AnimationSetData 리스트 반환
    public List<ModelAnimationSetData> GetDataList(int InKindOf)
    {
        // Returns the stored list itself, so callers share it with the manager; an unknown kind
        // gives null.
        if (true == m_Datas.ContainsKey(InKindOf))
        {
            return m_Datas[InKindOf];
        }

        return null;
    }

    //해당 KindOf와 animName에 해당하는 AnimationSetData 1개 반환.
    public ModelAnimationSetData GetData(int InKindOf, string InAnimClipName)
    {
        // Linear scan with ordinal string equality; the first row loaded with that clip name wins.
        if (true == m_Datas.ContainsKey(InKindOf))
        {
            for (int i = 0, nLength = m_Datas[InKindOf].Count; i < nLength; ++i)
            {
                if (InAnimClipName == m_Datas[InKindOf][i].m_AnimClipName)
                {
                    return m_Datas[InKindOf][i];
                }
            }
        }

        return null;
    }
    #endregion

    #region private var function..
    ParserXML m_ParserXML;
    Dictionary<int, List<ModelAnimationSetData>> m_Datas = new Dictionary<int, List<ModelAnimationSetData>>();

    //static document instance variable.
    static ModelAnimationSetManager m_Instance = null;
    #endregion
}
#endregion
