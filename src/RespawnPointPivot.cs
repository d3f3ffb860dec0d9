using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A team's respawn area in a level; each child object is one spawn point. The level registers
/// it with GameDocument under m_Team.
/// </summary>
public class RespawnPointPivot : MonoBehaviour
{
	public TeamType m_Team = TeamType.red;

	private List<GameObject> GetPoints()
	{
		List<GameObject> points = new List<GameObject>();
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			if (null != t && t != transform)
				points.Add(t.gameObject);
		}
		return points;
	}

	/// <summary>
	/// A random spawn point, or the pivot itself when it has no children.
	/// </summary>
	public GameObject GetPoint()
	{
		List<GameObject> points = GetPoints();
		return (0 < points.Count) ? points[Random.Range(0, points.Count)] : gameObject;
	}

	/// <summary>
	/// The point of slot InSlot, wrapping when there are fewer points than slots.
	/// </summary>
	public GameObject GetPoint(int InSlot)
	{
		List<GameObject> points = GetPoints();
		return (0 < points.Count) ? points[Mathf.Abs(InSlot) % points.Count] : gameObject;
	}

	/// <summary>
	/// The first point, for a player alone on the map.
	/// </summary>
	public GameObject GetPointAlone()
	{
		return GetPoint(0);
	}
}
