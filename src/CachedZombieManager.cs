/*
 * Pools zombie GameObjects by category and prefab name in the same layout as the effect pool,
 * reading it from the "CachedZombie" script, but without lifetimes. An object leaves use only
 * through Release or ReleaseAll. Get hands out the first inactive object. If none is inactive, an
 * Unlimited pool instantiates a new one under "CachedPivot/<category>" and records that pivot, and
 * a Limited pool returns null. Show and Throw activate and place the chosen object, and Release
 * reparents it to its pivot and deactivates it so Get can hand it out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CachedZombieData
{
	public enum Types
	{
		Limited		= 0,
		Unlimited	= 1,
		LAST		= 2
	}

	/// <summary>
	/// The first entry's m_Type decides whether a pool with no idle object grows or returns null.
	/// </summary>
	public CachedZombieData.Types		m_Type		= CachedZombieData.Types.Limited;
	/// <summary>
	/// Get sets this when it creates the object, and Release reparents the object back here.
	/// </summary>
	public Transform			m_Pivot		= null;
	public GameObject			m_Object	= null;
}

public class CachedZombieManager
{
	private static CachedZombieManager m_Instance = null;
	public static CachedZombieManager Instance
	{
		get
		{
			if (null == m_Instance)
			{
				m_Instance = new CachedZombieManager();
				if (null == m_Instance)
				{
					Logger.onError("failed to new CachedZombieManager");
				}
				else
				{
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}

	private ParserXML m_ParserXML;

	private Dictionary<string, Dictionary<string, List<CachedZombieData>>> m_DicDatas
	= new Dictionary<string, Dictionary<string, List<CachedZombieData>>>();

	private void Init()
	{
		m_Instance.m_ParserXML = new ParserXML();
	}

	private void OnDestroy()
	{
		ReleaseAll();
		m_DicDatas.Clear();
	}

	public void LoadScript()
	{
		if (null == m_ParserXML)
			return;

		if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("CachedZombie")))
		{
			for (int i = 0, cnt = m_ParserXML.GetCount() ; i < cnt ; ++i)
			{
				string category = m_ParserXML.GetData(i, "Category");
				if (false == m_DicDatas.ContainsKey(category))
				{
					m_DicDatas.Add(category, new Dictionary<string, List<CachedZombieData>>());
				}

				string prefabName = m_ParserXML.GetData(i, "PrefabName");
				if (false == m_DicDatas[category].ContainsKey(prefabName))
				{
					m_DicDatas[category].Add(prefabName, new List<CachedZombieData>());
				}

				// Type values are compared with the enum names ignoring case, and any other value
				// falls back to Unlimited.
				CachedZombieData.Types cachedDataType = CachedZombieData.Types.Unlimited;

				string Type = m_ParserXML.GetData(i, "Type");
				for (int j = (int)CachedZombieData.Types.Limited ; j < (int)CachedZombieData.Types.LAST ; ++j)
				{
					if (((CachedZombieData.Types)j).ToString().ToLower() == Type.ToLower())
					{
						cachedDataType = (CachedZombieData.Types)j;
						break;
					}
				}

				// Slots created here have neither object nor pivot, and Get never returns them as
				// idle.
				int Number = m_ParserXML.GetDataInt(i, "Number");

				for (int j = 0 ; j < Number ; ++j)
				{
					CachedZombieData newData = new CachedZombieData();
					newData.m_Type = cachedDataType;

					m_DicDatas[category][prefabName].Add(newData);
				}
			}
		}

		m_ParserXML.Clear();
	}

	public void ReleaseAll()
	{
		// Drops the object references but keeps the slots. After this, Get finds no idle object,
		// so Unlimited pools instantiate new ones.
		foreach (string key in m_DicDatas.Keys)
		{
			foreach (string key2 in m_DicDatas[key].Keys)
			{
				int cnt = m_DicDatas[key][key2].Count;
				for (int i = 0 ; i < cnt ; ++i)
				{
					if (null != m_DicDatas[key][key2][i].m_Object)
					{
						m_DicDatas[key][key2][i].m_Object.SetActive(false);
						m_DicDatas[key][key2][i].m_Object = null;
					}
				}
			}
		}
	}

	public Dictionary<string, Dictionary<string, List<CachedZombieData>>> GetDatas()
	{
		return m_DicDatas;
	}

	public void Stop(string InCategory, string InPrefabName, GameObject InGO)
	{
		if (null == InGO || null == m_DicDatas)
			return;

		if (false == m_DicDatas.ContainsKey(InCategory))
			return;

		if (false == m_DicDatas[InCategory].ContainsKey(InPrefabName) || 0 >= m_DicDatas[InCategory][InPrefabName].Count)
			return;
	}

	public GameObject Show(string InCategory, string InPrefabName, Vector3 InPoint, Vector3 InNormal, Vector3 InScale)
	{
		if (false == m_DicDatas.ContainsKey(InCategory) ||
			false == m_DicDatas[InCategory].ContainsKey(InPrefabName))
		{
			return null;
		}

		CachedZombieData cachedData = Get(InCategory, InPrefabName);
		if (null == cachedData || null == cachedData.m_Object)
		{
			return null;
		}

		// 활성화 후 세팅한다.
		cachedData.m_Object.SetActive(true);
		cachedData.m_Object.transform.position = InPoint;

		Quaternion q = Quaternion.identity;
		// Points the object's forward axis along InNormal.
		q.SetLookRotation(InNormal);
		cachedData.m_Object.transform.rotation = q;
		cachedData.m_Object.transform.localScale = InScale;

		return cachedData.m_Object;
	}

	public GameObject Throw(string InCategory, string InPrefabName, Vector3 InPoint)
	{
		if (false == m_DicDatas.ContainsKey(InCategory) ||
			false == m_DicDatas[InCategory].ContainsKey(InPrefabName))
		{
			return null;
		}

		CachedZombieData cachedData = Get(InCategory, InPrefabName);
		if (null == cachedData || null == cachedData.m_Object)
		{
			return null;
		}

		// 활성화 후 세팅한다.
		cachedData.m_Object.SetActive(true);
		cachedData.m_Object.transform.position = InPoint;

		return cachedData.m_Object;
	}

	private CachedZombieData Get(string InCategory, string InPrefabName)
	{
		if (false == m_DicDatas.ContainsKey(InCategory) ||
			false == m_DicDatas[InCategory].ContainsKey(InPrefabName) || 0 >= m_DicDatas[InCategory][InPrefabName].Count)
		{
			return null;
		}

		int shortestLifeTimeIndex = -1;
		float shortestLifeTime = float.MaxValue;

		int cnt = m_DicDatas[InCategory][InPrefabName].Count;
		for (int i = 0 ; i < cnt ; ++i)
		{
			if (null != m_DicDatas[InCategory][InPrefabName][i].m_Object && false == m_DicDatas[InCategory][InPrefabName][i].m_Object.activeSelf)
			{
				return m_DicDatas[InCategory][InPrefabName][i];
			}
		}

		// The first entry's type stands for the whole list.
		CachedZombieData.Types itemType = m_DicDatas[InCategory][InPrefabName][0].m_Type;
		if (CachedZombieData.Types.Limited == itemType)
		{
			// shortestLifeTimeIndex is still -1 here, so this branch returns null.
			if (0 > shortestLifeTimeIndex || cnt <= shortestLifeTimeIndex)
				return null;

			return m_DicDatas[InCategory][InPrefabName][shortestLifeTimeIndex];
		}
		// 새로 생성하여 넘겨준다.
		else if (CachedZombieData.Types.Unlimited == itemType)
		{
			// 캐쉬폴더를 찾아낸 후
			GameObject cacheObject = GameObject.Find("CachedPivot/" + InCategory);
			if (null == cacheObject)
				return null;

			CachedZombieData newData = new CachedZombieData();
			newData.m_Type = itemType;

			// Zombie prefabs sit one folder deeper than effects, at
			// "/<category>/<prefab>/<prefab>" in the "Patch" group. For example, category "Zombie"
			// with prefab "Walker" loads "/Zombie/Walker/Walker".
			GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch",
				"/" + InCategory +
				"/" + InPrefabName + 
				"/" + InPrefabName
				);
			if (null == prefab)
				return null;

			GameObject go_prefab = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			if (null == go_prefab)
				return null;

			// The new object is parented under the pivot and made inactive. Show or Throw
			// activates it.
			go_prefab.transform.parent = cacheObject.transform;
			go_prefab.transform.localPosition = Vector3.zero;
			go_prefab.transform.localRotation = Quaternion.identity;
			go_prefab.SetActive(false);

			// Recording the pivot lets Release put the object back under it.
			newData.m_Pivot = cacheObject.transform;
			newData.m_Object = go_prefab;

			// Each miss adds one slot, so an Unlimited pool keeps growing.
			m_DicDatas[InCategory][InPrefabName].Add(newData);

			return m_DicDatas[InCategory][InPrefabName][m_DicDatas[InCategory][InPrefabName].Count - 1];
		}

		return null;
	}

	/// <summary>
	/// Searches only the "Zombie" category, so InPrefabName must be a prefab under it. An object
	/// that is not in that list is left as it is.
	/// </summary>
	public void Release(string InPrefabName, GameObject InGO)
	{
		int cnt = m_DicDatas["Zombie"][InPrefabName].Count;
		for (int i = 0 ; i < cnt ; ++i)
		{
			if (InGO == m_DicDatas["Zombie"][InPrefabName][i].m_Object)
			{
				// The object goes back under its pivot and is made inactive, which is the state
				// Get treats as free.
				m_DicDatas["Zombie"][InPrefabName][i].m_Object.transform.parent = m_DicDatas["Zombie"][InPrefabName][i].m_Pivot;
				m_DicDatas["Zombie"][InPrefabName][i].m_Object.SetActive(false);

				return;
			}
		}
	}
}
