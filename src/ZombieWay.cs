/*
 * Draws an ordered waypoint path in the editor when the object is selected: a green box at the
 * first point, white boxes at middle points, yellow arrows between consecutive points and a red
 * box at the last point.
 */
using UnityEngine;

/// <summary>
/// 좀비 이동 경로
/// </summary>
public class ZombieWay : MonoBehaviour
{
    public GameObject[] m_WayPoints;

    public int m_Index = -1;

    void OnDestroy()
    {
        Util.DestroyArray(ref m_WayPoints); 
    }

    void OnDrawGizmosSelected()
    {
        if (m_WayPoints == null || m_WayPoints.Length == 0)
            return;

        int maxOrder = m_WayPoints.Length;
        // Only true when exactly one waypoint exists, so it gets just a red box.
        if (0 < maxOrder && maxOrder < 2)
        {
            Util.GizmoDrawBox(m_WayPoints[0].transform.position, Color.red, new Vector3(0.2f, 0.2f, 0.2f));
            return;
        }

        for (int i = 0; i < maxOrder - 1; i++)
        {
            Vector3 posStart = m_WayPoints[i].transform.position;
            Vector3 posEnd = m_WayPoints[i + 1].transform.position;

            Color boxColor = Color.white;
            if( i == 0)
                boxColor = Color.green;

            Util.GizmoDrawBox(posStart, boxColor, new Vector3(0.2f, 0.2f, 0.2f));
            // Arrow spans 95% of the segment, so points 10 units apart give a 9.5-unit arrow.
            Util.GizmoDrawArrow(posStart
                        , (posEnd - posStart) * 0.95f, Color.yellow, 0.25f, 20f);
        }

        // The loop only boxes segment starts, so the final point is boxed here.
        Util.GizmoDrawBox(m_WayPoints[maxOrder - 1].transform.position, Color.red, new Vector3(0.2f, 0.2f, 0.2f));

    }
}
