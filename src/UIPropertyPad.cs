/*
 * Mirrors the opacity and scale property editor, but drives the pad-specific selection marker and
 * pad custom control option. OnClickProperty stores a target object and loads its UIPanel alpha
 * and scale into two sliders, opacity at index 0 and scale at index 1. ApplyValueToUI then runs
 * both change methods so labels and clamping agree. After that, slider callbacks push values back
 * to the panel and flag the pad option as changed.
 */
using UnityEngine;

public class UIPropertyPad : UIBase
{
	enum Type
	{
		Opacity	= 0,
		Scale	= 1,

		LAST	= 2,
	}	

	GameObject	m_TargetObj		= null;

	/// <summary>
	/// Minimum for both slider values, so alpha stays above zero and scale stays at 0.51 or more.
	/// </summary>
	const  float	c_MinAlpha		= 0.01f;
	/// <summary>
	/// The slider holds scale minus this offset, so slider 0.5 corresponds to a scale of 1.0.
	/// </summary>
	const  float	c_ScaleOffset	= 0.5f;
	
	[SerializeField] private UISlider[] m_Slider	= null;
	[SerializeField] private UILabel[]	m_Value		= null;

	void Awake()
	{
		return;
	}

	void OnDestroy()
	{
		Util.DestroyArray<UISlider>( ref m_Slider );
		Util.DestroyArray<UILabel>( ref m_Value );
	}

	void Update()
	{
		if( null == m_TargetObj )			{ return; }
	}

	public void OnClickProperty( GameObject obj )
	{
		if( null == obj )					{ return; }
		// Only one or two sliders and labels are accepted, and any other length makes the click do
		// nothing.
		if( null == m_Slider ||
			0 >= m_Slider.Length ||
			(int)Type.LAST < m_Slider.Length )	{ return; }
		if( null == m_Value ||
			0 >= m_Value.Length ||
			(int)Type.LAST < m_Value.Length )	{ return; }

		m_TargetObj = obj;
		ApplyValueToUI();

	    if(UIManager.Instance.GetUISelectedObjPad())
	    {
	        UIManager.Instance.GetUISelectedObjPad().SetTarget( m_TargetObj); 
	    } 
	}
	
	public void ApplyValueToUI()
	{
		if( null == m_TargetObj )			{ return; }

    	m_Slider[ (int)Type.Opacity ].value	= Mathf.Max( c_MinAlpha, m_TargetObj.GetComponent<UIPanel>().alpha );
		// The z scale stands for the whole scale because ChangeScale writes the same factor to x,
		// y and z.
		m_Slider[ (int)Type.Scale ].value	= m_TargetObj.GetComponent<UIPanel>().transform.localScale.z - c_ScaleOffset;

		ChangeOpacity();
		ChangeScale();
	}

#region LOCAL_EVENT
	public void OnValueChangeOpacity()
	{
		ChangeOpacity();
		// A missing or destroyed pad option control fails this Unity object check, so no change is
		// flagged.
		if(UIManager.Instance.GetOptionControlCustomPad())
		{
			UIManager.Instance.GetOptionControlCustomPad().SetChanged(true);
		}
	}

	void ChangeOpacity()
	{
		if( null == m_TargetObj )			{ return; }
		if( null == m_Slider ||
			0 >= m_Slider.Length ||
			null == m_Slider[ (int)Type.Opacity ] )	{ return; }
		if( null == m_Value ||
			0 >= m_Value.Length ||
			null == m_Value[ (int)Type.Opacity ] )	{ return; }

        m_Slider[ (int)Type.Opacity ].value		= Mathf.Max( c_MinAlpha, m_Slider[ (int)Type.Opacity ].value );
		// For example, alpha 0.01 after clamping is shown as 1 percent.
		m_Value[ (int)Type.Opacity ].text		= string.Format( "{0:P0}", m_Slider[ (int)Type.Opacity ].value );
		
		m_TargetObj.GetComponent< UIPanel >().alpha = m_Slider[ (int)Type.Opacity ].value;
	}	
	
	public void OnValueChangeScale()
	{
		ChangeScale();
		if(UIManager.Instance.GetOptionControlCustomPad())
		{
			UIManager.Instance.GetOptionControlCustomPad().SetChanged(true);
		}
	}
	void ChangeScale()
	{
		if( null == m_TargetObj )			{ return; }
		if( null == m_Slider ||
			(int)Type.LAST > m_Slider.Length ||
			null == m_Slider[ (int)Type.Scale ] )	{ return; }
		if( null == m_Value ||
			(int)Type.LAST > m_Value.Length ||
			null == m_Value[ (int)Type.Scale ] )	{ return; }
		
        m_Slider[ (int)Type.Scale ].value		= Mathf.Max( c_MinAlpha, m_Slider[ (int)Type.Scale ].value );
		m_Value[ (int)Type.Scale ].text			= string.Format( "{0:P0}", m_Slider[ (int)Type.Scale ].value );
		Vector3 _Scale			= Vector3.one;
        // For example, a slider at 0.2 makes the panel scale 0.7 on all axes.
        _Scale					*= m_Slider[ (int)Type.Scale ].value + c_ScaleOffset;

		m_TargetObj.GetComponent< UIPanel >().transform.localScale = _Scale;
	}

#endregion
}
