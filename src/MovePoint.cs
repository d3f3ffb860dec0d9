/*
 * Bobs an assigned arrow up and down while isSpring is set, driving its local height from a
 * steadily rising angle.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour
{
	[SerializeField]
	private GameObject m_ArrowObj;

	private float m_Angle;

	public bool isSpring { get; set; }

	public void Refresh()
	{
		this.m_Angle = 0f;
	}

	private void Update()
	{
		if (null != this.m_ArrowObj && this.isSpring)
		{
			this.m_Angle += Time.deltaTime * 120f;
			if (360f < this.m_Angle)
			{
				this.m_Angle -= 360f;
			}
			// Taking |sin| gives heights from 0 to 0.5; at 120 degrees per second each bounce
			// lasts 1.5 seconds.
			float num = Mathf.Sin(this.m_Angle * Mathf.Deg2Rad);
			if (0f > num)
			{
				num *= -1f;
			}
			Vector3 localPosition = this.m_ArrowObj.transform.localPosition;
			localPosition.y = num * 0.5f;
			this.m_ArrowObj.transform.localPosition = localPosition;
		}
	}

	private void OnDestroy()
	{
		this.m_ArrowObj = null;
	}
}
