/*
 * Loads named tuning values from the "Controls" text asset and serves them by name and index. The
 * first access to Instance creates the object and runs Init, which builds the XML parser and calls
 * LoadScript, so values are loaded before any Get runs. Each XML row adds three values under its
 * name: floats when the row's type is "float", strings otherwise.
 */
using System.Collections.Generic;
using System.Globalization;

public class ControlManager
{
    ParserXML m_ParserXML = null;

    Dictionary<string, List<object>> m_ControlScript = new Dictionary<string, List<object>>();

    public ControlManager()
    {
    }

    private static ControlManager m_Instance = null;
    public static ControlManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ControlManager();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new ControlManager");
                }
                else
                {
                    m_Instance.Init();
                }
            }
            return m_Instance;
        }
    }

    void OnDestroy()
    {
        if (null != m_ControlScript)
            m_ControlScript.Clear();
    }

    void Init()
    {
        m_Instance.m_ParserXML = new ParserXML();
        m_Instance.LoadScript();
    }

    public void LoadScript()
    {
        if (null == m_ParserXML)
            return;

        if (m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("Controls")) == true)
        {
            int nMax = m_ParserXML.GetCount();
            for (int i = 0; i < nMax; i++)
            {
                string key = m_ParserXML.GetData(i, "name");
                // A repeated name appends three more values, so its second row is read at indices
                // 3 to 5.
                if ( false == m_ControlScript.ContainsKey(key))
                {
                    m_ControlScript.Add(key, new List<object>());
                }

                string value_type = m_ParserXML.GetData(i, "type");
                for (int j = 0; j < 3; ++j)
                {
                    if ("float" == value_type)
                    {
                        // Parsed with the invariant culture so a decimal point reads the same on
                        // every locale; a malformed number makes float.Parse throw.
                        m_ControlScript[key].Add(float.Parse(m_ParserXML.GetData(i, "value" + j.ToString()), CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        m_ControlScript[key].Add(m_ParserXML.GetData(i, "value" + j.ToString()));
                    }
                }
            }
        }

        // Parser data is cleared after loading whether or not Load succeeded.
        m_ParserXML.Clear();
    }

    /// <summary>
    /// Returns default(T), e.g. 0 for float, when the name is unknown or the index is past its
    /// values; T must match the stored type, so Get&lt;float&gt; on a string entry throws
    /// InvalidCastException.
    /// </summary>
    public T Get<T>(string InTag, int InOrder = 0)
    {
        if (m_ControlScript.ContainsKey(InTag) && m_ControlScript[InTag].Count > InOrder)
        {
            return (T)m_ControlScript[InTag][InOrder];
        }
        return default(T);
    }
}
