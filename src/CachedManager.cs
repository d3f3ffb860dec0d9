/*
 * Pools GameObjects for timed effects, grouped by category and prefab name, with the layout read
 * from the "Cached" script. LoadScript creates the pool slots, and Get chooses a slot for Show or
 * Throw. OnUpdate counts down the life of each active object and deactivates it at zero, which
 * makes it idle again. Stop ends an object early by zeroing its life, and ReleaseAll deactivates
 * everything and drops the references. The Instance getter runs Init, so the parser exists before
 * LoadScript is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class CachedData
{
	public enum Types
	{
		Limited		= 0,
		Unlimited	= 1,
		LAST		= 2
	}

	/// <summary>
	/// The first entry of a list decides the pool's type: when no object is idle, a Limited pool
	/// reuses its active object closest to expiry and an Unlimited pool grows.
	/// </summary>
	public CachedData.Types		m_Type		= CachedData.Types.Limited;
	public Transform			m_Pivot		= null;
	public GameObject			m_Object	= null;
	/// <summary>
	/// m_LifeTime counts down from m_MaxLifeTime while the object is active, and OnUpdate
	/// deactivates the object once it reaches 0 or below.
	/// </summary>
	public float				m_LifeTime	= 0f;
	public float				m_MaxLifeTime = 1f;
}

public class CachedManager
{
	private static CachedManager m_Instance = null;
	public static CachedManager Instance
	{
		get
		{
			if (null == m_Instance)
			{
				m_Instance = new CachedManager();
				if (null == m_Instance)
				{
					Logger.onError("failed to new CachedManager");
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

	/// <summary>
	/// Keyed first by category and then by prefab name, and each list is one pool.
	/// </summary>
	private Dictionary<string, Dictionary<string, List<CachedData>>> m_DicDatas
	= new Dictionary<string, Dictionary<string, List<CachedData>>>();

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

		if (true == m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("Cached")))
		{
			for (int i = 0, cnt = m_ParserXML.GetCount() ; i < cnt ; ++i)
			{
				string category = m_ParserXML.GetData(i, "Category");
				if (false == m_DicDatas.ContainsKey(category))
				{
					m_DicDatas.Add(category, new Dictionary<string, List<CachedData>>());
				}

				string prefabName = m_ParserXML.GetData(i, "PrefabName");
				if (false == m_DicDatas[category].ContainsKey(prefabName))
				{
					m_DicDatas[category].Add(prefabName, new List<CachedData>());
				}

				// A Type value that matches no enum name, ignoring case, falls back to Unlimited:
				// "LIMITED" gives Limited and "" gives Unlimited.
				CachedData.Types cachedDataType = CachedData.Types.Unlimited;

				string Type = m_ParserXML.GetData(i, "Type");
				for (int j = (int)CachedData.Types.Limited ; j < (int)CachedData.Types.LAST ; ++j)
				{
					if (((CachedData.Types)j).ToString().ToLower() == Type.ToLower())
					{
						cachedDataType = (CachedData.Types)j;
						break;
					}
				}

				int Number = m_ParserXML.GetDataInt(i, "Number");
				float maxLifeTime = m_ParserXML.GetDataFloat(i, "LifeTime");

				// Slots made here carry no object. Get skips them when looking for an idle object,
				// and Show returns null if one of them is picked.
				for (int j = 0 ; j < Number ; ++j)
				{
					CachedData newData = new CachedData();
					newData.m_Type = cachedDataType;
					newData.m_MaxLifeTime = maxLifeTime;

					m_DicDatas[category][prefabName].Add(newData);
				}
			}
		}

		m_ParserXML.Clear();
	}

	public void ReleaseAll()
	{
		// The entries stay in their lists with no object, so the pool layout is kept.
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

	public Dictionary<string, Dictionary<string, List<CachedData>>> GetDatas()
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

		int cnt = m_DicDatas[InCategory][InPrefabName].Count;
		for (int i = 0 ; i < cnt ; ++i)
		{
			if (InGO == m_DicDatas[InCategory][InPrefabName][i].m_Object)
			{
				// A life of 0 makes the next OnUpdate treat the object as expired, because 0 minus
				// any non-negative delta stays at or below 0.
				m_DicDatas[InCategory][InPrefabName][i].m_LifeTime = 0;
				return;
			}
		}
	}

	public GameObject Show(string InCategory, string InPrefabName, Vector3 InPoint, Vector3 InNormal, Vector3 InScale)
	{
		if (false == m_DicDatas.ContainsKey(InCategory) ||
			false == m_DicDatas[InCategory].ContainsKey(InPrefabName))
		{
			return null;
		}

		CachedData cachedData = Get(InCategory, InPrefabName);
		if (null == cachedData || null == cachedData.m_Object)
		{
			return null;
		}

		// The timer restarts for reused objects as well, so a recycled Limited object gets its
		// full life again.
		cachedData.m_LifeTime = cachedData.m_MaxLifeTime;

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

		CachedData cachedData = Get(InCategory, InPrefabName);
		if (null == cachedData || null == cachedData.m_Object)
		{
			return null;
		}

		cachedData.m_LifeTime = cachedData.m_MaxLifeTime;

		// 활성화 후 세팅한다.
		cachedData.m_Object.SetActive(true);
		cachedData.m_Object.transform.position = InPoint;

		return cachedData.m_Object;
	}

	private CachedData Get(string InCategory, string InPrefabName)
	{
		if (false == m_DicDatas.ContainsKey(InCategory) ||
			false == m_DicDatas[InCategory].ContainsKey(InPrefabName) || 0 >= m_DicDatas[InCategory][InPrefabName].Count)
		{
			return null;
		}

		// Lives count down, so the smallest value marks the active object closest to expiry. With
		// lives of 0.8, 0.2 and 0.5, index 1 is chosen.
		int shortestLifeTimeIndex = -1;
		float shortestLifeTime = float.MaxValue;

		int cnt = m_DicDatas[InCategory][InPrefabName].Count;
		for (int i = 0 ; i < cnt ; ++i)
		{
			// An inactive object with an instance is free and is returned at once, before the scan
			// finishes.
			if (null != m_DicDatas[InCategory][InPrefabName][i].m_Object && false == m_DicDatas[InCategory][InPrefabName][i].m_Object.activeSelf)
			{
				return m_DicDatas[InCategory][InPrefabName][i];
			}

			// 가장 오래된 객체의 인덱스를 찾는다.
			if (shortestLifeTime > m_DicDatas[InCategory][InPrefabName][i].m_LifeTime)
			{
				shortestLifeTime = m_DicDatas[InCategory][InPrefabName][i].m_LifeTime;
				shortestLifeTimeIndex = i;
			}
		}

		// 없으면 리스트에서 가장 오래된 것을 강제종료 후 넘어주거나
		CachedData.Types itemType = m_DicDatas[InCategory][InPrefabName][0].m_Type;
		// The first entry's type stands for the whole list, so several rows for one prefab with
		// different types behave as the first row's type.
		if (CachedData.Types.Limited == itemType)
		{
			if (0 > shortestLifeTimeIndex || cnt <= shortestLifeTimeIndex)
				return null;

			return m_DicDatas[InCategory][InPrefabName][shortestLifeTimeIndex];
		}
		// 새로 생성하여 넘겨준다.
		else if (CachedData.Types.Unlimited == itemType)
		{
			// New objects are parented under the scene object at "CachedPivot/<category>" and
			// start inactive, and Show or Throw then activates them.
			GameObject cacheObject = GameObject.Find("CachedPivot/" + InCategory);
			if (null == cacheObject)
				return null;

			CachedData newData = new CachedData();
			newData.m_Type = itemType;

			// Loads the prefab from the "Patch" group at "/<category>/<prefab>". If the pivot, the
			// prefab or the instance is missing, no slot is added.
			GameObject prefab = ResourceLoader.Instance.Get<GameObject>("Patch",
				"/" + InCategory +
				"/" + InPrefabName
				);
			if (null == prefab)
				return null;

			GameObject go_prefab = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			if (null == go_prefab)
				return null;

			go_prefab.transform.parent = cacheObject.transform;
			go_prefab.transform.localPosition = Vector3.zero;
			go_prefab.transform.localRotation = Quaternion.identity;
			go_prefab.SetActive(false);

			newData.m_Object = go_prefab;

			// Each miss adds one slot, and nothing caps the size of the pool.
			m_DicDatas[InCategory][InPrefabName].Add(newData);

			return m_DicDatas[InCategory][InPrefabName][m_DicDatas[InCategory][InPrefabName].Count - 1];
		}

		return null;
	}

	/// <summary>
	/// Call this every frame with the frame's delta. With a 1 second life and 0.02 s frames, an
	/// object expires after 50 updates.
	/// </summary>
	public void OnUpdate(float InDeltaTime)
	{
		foreach (string key in m_DicDatas.Keys)
		{
			foreach (string key2 in m_DicDatas[key].Keys)
			{
				int cnt = m_DicDatas[key][key2].Count;
				for (int i = 0 ; i < cnt ; ++i)
				{
					if (null == m_DicDatas[key][key2][i].m_Object)
						continue;

					if (true == m_DicDatas[key][key2][i].m_Object.activeSelf)
					{
						m_DicDatas[key][key2][i].m_LifeTime -= InDeltaTime;

						if (0f >= m_DicDatas[key][key2][i].m_LifeTime)
						{
							// Lets a projectile run its own teardown before it is hidden.
							ProjectileBase projectileBase = m_DicDatas[key][key2][i].m_Object.GetComponent<ProjectileBase>();
							if (null != projectileBase)
							{
								projectileBase.OnInactive();
							}

							// Moves the object back under its slot's pivot before deactivating it.
							m_DicDatas[key][key2][i].m_Object.transform.parent = m_DicDatas[key][key2][i].m_Pivot;
							m_DicDatas[key][key2][i].m_Object.SetActive(false);
							m_DicDatas[key][key2][i].m_LifeTime = 0;
						}
					}
				}
			}

		}
	}
}
