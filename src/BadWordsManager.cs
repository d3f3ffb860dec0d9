/*
 * Keeps a lowercased, de-duplicated list of banned words read from the "BadWords" script, and
 * checks or masks text against it by plain substring search. Awake creates the parser and loads
 * the list at once. Until LoadScript has filled the list, IsBad and MakeGood find nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BadWordsManager : ClassSingleton<BadWordsManager>
{
    private List<string> m_Datas = new List<string>();
    private ParserXML m_ParserXML;
	private bool m_IsLoaded = false;

	public BadWordsManager()
	{
	}

	protected override void Awake()
	{
		ClassSingleton<BadWordsManager>.Instance.m_ParserXML = new ParserXML();
		LoadScript();
	}

	protected override void OnDestroy()
	{
		Util.DestroyList<string>(ref m_Datas);

		m_ParserXML = null;
	}

	public void LoadScript()
	{
		if (null == m_ParserXML)
			return;

		if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("BadWords")))
		{
			for (int i = 0, cnt = m_ParserXML.GetCount() ; i < cnt ; ++i)
			{
				string words = m_ParserXML.GetData(i, "words");
				if (true == string.IsNullOrEmpty(words))
					continue;

				words = words.ToLower();
				if(true == m_Datas.Contains(words))
					continue;

				m_Datas.Add(words);
			}
		}

		// This is set even when Load fails, so IsLoaded only reports that loading was attempted.
		m_IsLoaded = true;

		m_ParserXML.Clear();
	}

	public bool IsLoaded()
	{
		return m_IsLoaded;
	}

	public bool IsBad(string InTarget)
	{
		if (true == string.IsNullOrEmpty(InTarget))
			return false;

		string check = InTarget.ToLower();
		for (int i = 0, cnt = m_Datas.Count ; i < cnt ; ++i)
		{
			// Both sides are lowercased, so the match ignores case: with "bad" listed, "BadGuy"
			// returns true.
			if (0 <= check.IndexOf(m_Datas[i]))
			{
				return true;
			}
		}

		return false;
	}

	public string MakeGood(string InTarget)
	{
		if (true == string.IsNullOrEmpty(InTarget))
			return InTarget;

		string check = InTarget.ToLower();
		Dictionary<int, int> dataList = new Dictionary<int, int>();

		for (int i = 0, cnt = m_Datas.Count ; i < cnt ; ++i)
		{
			// Every occurrence of each word is found, including later repeats of the same word.
			int index = check.IndexOf(m_Datas[i]);
			while (0 <= index)
			{
				if (true == dataList.ContainsKey(index))
				{
					// 긴 문자열에 맞춰서 교체하기위해
					if (dataList[index] < m_Datas[i].Length)
						dataList[index] = m_Datas[i].Length;
				}
				else
				{
					dataList.Add(index, m_Datas[i].Length);
				}

				// Searching again from index + 1 also finds overlapping repeats, such as "aa" in
				// "aaa" at 0 and 1.
				index = check.IndexOf(m_Datas[i], index + 1);
			}
		}

		if (0 == dataList.Count)
			return InTarget;

		// Each span is removed and refilled with the same number of '*', so string length and the
		// other keys' positions do not change. With "bad" listed, "xBADx" becomes "x***x". The
		// result is built from the lowered copy, so letters that did not match also come back
		// lowercase.
		foreach (int key in dataList.Keys)
		{
			check = check.Remove(key, dataList[key]);
			for (int i = 0 ; i < dataList[key] ; ++i)
			{
				check = check.Insert(key, "*");
			}
		}

		return check;
	}
}
