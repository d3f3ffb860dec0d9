/*
 * Holds localized strings from the "Language" XML asset, keyed by index and then by language, and
 * tracks the current language. The table loads on the first Get if it is not loaded yet, and
 * loading then picks a language from the saved preference or the system language. Changing the
 * language refreshes the labels in the current scene's 2D UI and saves the choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : ClassSingleton<LanguageManager>
{
    private ParserXML                                                   m_ParserXML = null;
    private Dictionary<int, Dictionary<LanguageType, string>>           m_DicLanguage = new Dictionary<int, Dictionary<LanguageType, string>>();
    private bool                                                        m_IsLoaded = false;
    /// <summary>
    /// LAST stands for no language chosen yet.
    /// </summary>
    private LanguageType                                                m_CurLanguage = LanguageType.LAST;

    protected override void OnDestroy()
    {
        m_DicLanguage.Clear();
        m_DicLanguage = null;
        m_ParserXML = null;
    }

    protected override void Awake()
    {
        ClassSingleton<LanguageManager>.Instance.m_ParserXML = new ParserXML();
    }

    /// <summary>
    /// A failed load still marks the table as loaded, so Get will not retry and returns empty
    /// strings.
    /// </summary>
    public void LoadScript()
    {
        if (m_ParserXML == null) return;

        if (m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("Language")))
        {
            int nCount = m_ParserXML.GetCount();
            string tempString;

            for (int i = 0; i < nCount; ++i)
            {
                int Index = m_ParserXML.GetDataInt(i, "Idx");
                if (!m_DicLanguage.ContainsKey(Index))
                {
                    m_DicLanguage.Add(Index, new Dictionary<LanguageType, string>());
                }

                // Every language below LAST gets a slot, read from the column named after the enum
                // value; a repeated Idx overwrites the earlier row's text.
                for (int j = 0; j < (int)LanguageType.LAST; ++j)
                {
                    if (!m_DicLanguage[Index].ContainsKey((LanguageType)j))
                        m_DicLanguage[Index].Add((LanguageType)j, string.Empty);

                    tempString = m_ParserXML.GetData(i, ((LanguageType)j).ToString());
                    m_DicLanguage[Index][(LanguageType)j] = tempString;
                }
            }
        }

        m_IsLoaded = true;
        m_ParserXML.Clear();
        InitLanguage();
    }

    public bool IsLoaded()
    {
        return m_IsLoaded;
    }

    /// <summary>
    /// An unknown index, or a language without a slot, gives an empty string.
    /// </summary>
    public string Get( int InIndex)
    {
        if ( !m_IsLoaded ) 
            LoadScript();

        if (m_DicLanguage.ContainsKey(InIndex) && m_DicLanguage[InIndex].ContainsKey(GetLanguageType()))
        {
            return m_DicLanguage[InIndex][GetLanguageType()];
        }

        return string.Empty;
    }
    public string Get(ETextCode InIndex)
    {
        if (!m_IsLoaded)
            LoadScript();

        int index = (int)InIndex;
        if (m_DicLanguage.ContainsKey(index) && m_DicLanguage[index].ContainsKey(GetLanguageType()))
        {
            return m_DicLanguage[index][GetLanguageType()];
        }

        return string.Empty;
    }

    private void InitLanguage()
    {
        // A language already chosen is kept. Otherwise a saved preference is used, and only when
        // neither exists does the system language decide: Korean maps to ko and anything else to
        // en.
        if (m_CurLanguage != LanguageType.LAST)
            return;

        m_CurLanguage = (LanguageType)PlayerPrefs.GetInt(PlayerPrefsProp.Language, (int)LanguageType.LAST);
        if (m_CurLanguage != LanguageType.LAST)
            return;

        SystemLanguage   language = Application.systemLanguage;
        switch (language)
        {
            case SystemLanguage.Korean:
            {
                SetLanguageType(LanguageType.ko);
            }
            break;
            default:
            {
                SetLanguageType(LanguageType.en);
            }
            break;
        }
    }

    public LanguageType GetLanguageType()
    {
        return m_CurLanguage;
    }
    public String GetLanguageTypeString()
    {
        // Before any language is chosen this reports en.
        if (m_CurLanguage == LanguageType.LAST)
            return "en";
        return m_CurLanguage.ToString();
    }

    public void SetLanguageType(LanguageType type)
    {
        if (GetLanguageType() == type)
            return;

        m_CurLanguage = type;

        // 현재 씬의 모든 언어텍스트를 갱신해준다.
        SceneBase scene = ClassSingleton<GameDocument>.Instance.GetScene();
        // With no scene, no 2D UI or no labels, the method returns before saving, so the choice is
        // held only in memory.
        if (null == scene)
            return;

        GameObject go = scene.Get2DUI();
        if (null == go)
            return;

        // The label search includes inactive objects, while the UIBase refresh below covers only
        // active ones.
        LabelControl[] labels = go.GetComponentsInChildren<LabelControl>(true);
        if (labels == null)
            return;

        for (int j = 0; j < labels.Length; ++j)
        {
            labels[j].RefreshText();
        }

        UIBase[] uiDatas = go.GetComponentsInChildren<UIBase>(false);
        if (uiDatas == null)
            return;
        for (int j = 0; j < uiDatas.Length; ++j)
        {
            uiDatas[j].RefreshLabel();
        }

        // 저장.
        PlayerPrefs.SetInt(PlayerPrefsProp.Language, (int)type);
    }
}
