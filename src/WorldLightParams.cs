/*
 * On Awake, also in edit mode, applies the stored lightmap index and scale-offset to this object's
 * Renderer when the index is zero or more. SetParams only stores new values for the next Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldLightParams : MonoBehaviour
{	
	public int m_nIndex = -1;
	public Vector4 m_vScaleOffset = Vector4.zero;

	void Awake()
	{
		if(0 <= m_nIndex)
		{
			Renderer renderer = gameObject.GetComponent<Renderer>();
			if(null != renderer)
			{
				renderer.lightmapIndex = m_nIndex;
				renderer.lightmapScaleOffset = m_vScaleOffset;
			}
		}
	}
	
	public void SetParams(int nIndex, Vector4 vScaleOffset)
	{
		m_nIndex = nIndex;
		m_vScaleOffset = vScaleOffset;
	}
}
