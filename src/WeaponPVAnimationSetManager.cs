/*
 * Reads animation-set rows from the "WeaponPVAnimationSet" text asset and groups them into lists
 * keyed by each row's Index. The lazily created singleton builds its parser on first access;
 * LoadScript must run before GetDataList returns anything. Each LoadScript call appends to the
 * existing lists without clearing them, so a second call adds duplicate entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponPVAnimationSetData
{
	public int m_Index;
	public string m_TagName = string.Empty;
	public string m_AnimClipName = string.Empty;
	public int m_Layer;
	public WrapMode m_WrapMode;
	public float m_FadeLength;
}

public class WeaponPVAnimationSetManager
{
	private static WeaponPVAnimationSetManager m_Instance = null;

	private ParserXML m_ParserXML;

	private Dictionary<int, List<WeaponPVAnimationSetData>> m_Datas = new Dictionary<int, List<WeaponPVAnimationSetData>>();

	public static WeaponPVAnimationSetManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new WeaponPVAnimationSetManager();
				m_Instance.Init();
			}
			return m_Instance;
		}
	}

	private void OnDestroy()
	{
		m_Datas.Clear();
	}

	private void Init()
	{
		m_Instance.m_ParserXML = new ParserXML();
	}

	public void LoadScript()
	{
		if (m_ParserXML == null)
		{
			return;
		}
		// The parser is cleared after the load whether the load succeeded or not, so its data does
		// not persist between calls.
		if (m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("WeaponPVAnimationSet")))
		{
			int count = m_ParserXML.GetCount();
			for (int i = 0; i < count; i++)
			{
				// int.Parse throws on a missing or non-numeric Index, which stops the loop partway
				// and skips the Clear call below.
				int num = int.Parse(m_ParserXML.GetData(i, "Index"));
				// Rows that share an Index go into one list in file order; for example, three rows
				// with Index 7 give m_Datas[7] three entries.
				if (!m_Datas.ContainsKey(num))
				{
					m_Datas.Add(num, new List<WeaponPVAnimationSetData>());
				}
				WeaponPVAnimationSetData weaponPVAnimationSetData = new WeaponPVAnimationSetData();
				weaponPVAnimationSetData.m_Index = num;
				weaponPVAnimationSetData.m_TagName = m_ParserXML.GetData(i, "Name");
				weaponPVAnimationSetData.m_AnimClipName = m_ParserXML.GetData(i, "AnimClip");
				weaponPVAnimationSetData.m_Layer = m_ParserXML.GetDataInt(i, "Layer");
				// The stored integer is cast straight to Unity's WrapMode, so the file must hold
				// that enum's numeric values.
				weaponPVAnimationSetData.m_WrapMode = (WrapMode)m_ParserXML.GetDataInt(i, "WrapMode");
				weaponPVAnimationSetData.m_FadeLength = m_ParserXML.GetDataFloat(i, "FadeLength");
				m_Datas[num].Add(weaponPVAnimationSetData);
			}
		}
		m_ParserXML.Clear();
	}

	public List<WeaponPVAnimationSetData> GetDataList(int InIndex)
	{
		if (m_Datas.ContainsKey(InIndex))
		{
			return m_Datas[InIndex];
		}
		// An unknown index returns null rather than an empty list, so callers need a null check.
		return null;
	}
}
