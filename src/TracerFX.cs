using UnityEngine;

/// <summary>
/// A bullet tracer that flies from the muzzle to the hit point at m_Speed and switches off there.
/// </summary>
public class TracerFX : MonoBehaviour
{
	public float m_Speed = 200f;

	private Vector3 m_Start = Vector3.zero;
	private Vector3 m_End = Vector3.zero;
	private float m_Length = 0f;
	private float m_Traveled = 0f;

	public void Set(Vector3 InStart, Vector3 InEnd)
	{
		m_Start = InStart;
		m_End = InEnd;
		m_Length = (InEnd - InStart).magnitude;
		m_Traveled = 0f;

		transform.position = InStart;
		if (0f < m_Length)
			transform.rotation = Quaternion.LookRotation(InEnd - InStart);
	}

	void Update()
	{
		if (m_Traveled >= m_Length)
			return;

		m_Traveled += m_Speed * Time.deltaTime;
		if (m_Traveled >= m_Length)
		{
			transform.position = m_End;
			gameObject.SetActive(false);
			return;
		}

		transform.position = Vector3.Lerp(m_Start, m_End, m_Traveled / m_Length);
	}
}
