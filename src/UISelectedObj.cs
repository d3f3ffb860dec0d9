/*
 * Draws four marker sprites around a selected widget and makes them blink. SetTarget stores the
 * first UIWidget on or under the given object and moves this object onto it. Each frame, Update
 * keeps following the target and pushes the markers out to the target's half-size edges, adding 5
 * units on odd whole seconds so they jump outward once per second.
 */
using UnityEngine;

public class UISelectedObj : UIBase
{
	[SerializeField] private UISprite	m_SpriteUp 		= null;

	[SerializeField] private UISprite	m_SpriteRight 	= null;

	[SerializeField] private UISprite	m_SpriteDown 	= null;

	[SerializeField] private UISprite	m_SpriteLeft 	= null;

	UIWidget		    m_SpriteTarget 	= null;

	void OnDestroy()
	{
		m_SpriteUp		= null;
		m_SpriteRight	= null;
		m_SpriteDown	= null;
		m_SpriteLeft	= null;
		m_SpriteTarget	= null;
	}
	
	public void SetTarget( GameObject InTarget )
	{
		if( null == InTarget )				{ return; }
		
		// The widget may sit on a child, so its position can differ from InTarget's, and Update
		// follows the widget.
		m_SpriteTarget = InTarget.GetComponentInChildren<UIWidget>();

		transform.position = InTarget.transform.position;

	}

	void Update()
	{
		if( null == m_SpriteUp ||
			null == m_SpriteRight ||
			null == m_SpriteDown ||
			null == m_SpriteLeft ||
			null == m_SpriteTarget )		{ return; }

		//점멸효과
		if(((int)Time.realtimeSinceStartup) % 2 == 0)
		{
			ArrangeUI(0.0f);
		}
		else
		{
			ArrangeUI(5.0f);
		}

		transform.position = m_SpriteTarget.gameObject.transform.position;
	}

	void ArrangeUI( float InOffset )
	{
		if( null == m_SpriteUp ||
			null == m_SpriteRight ||
			null == m_SpriteDown ||
			null == m_SpriteLeft ||
			null == m_SpriteTarget )		{ return; }

		float	_ParentScale	= 1.0f;
		if( null != m_SpriteTarget.parent )
		{
		    // Multiplying by the parent's z scale keeps the markers on the edges when a panel is
		    // scaled uniformly.
		    _ParentScale = m_SpriteTarget.parent.transform.localScale.z;
		}

		// For example, a 100-wide widget under a parent scaled 1.5 gives a half-width of 75, so
		// the right marker sits at x 75, or at 80 in the offset phase.
		float	_Width			= m_SpriteTarget.width * 0.5f * _ParentScale;
		float	_Height			= m_SpriteTarget.height * 0.5f * _ParentScale;
		
		// Each marker keeps its other local coordinate and moves along one axis only.
		Vector3	_Position		= m_SpriteUp.transform.localPosition;
		_Position.y				= _Height + InOffset;
		m_SpriteUp.transform.localPosition		= _Position;
		
		_Position				= m_SpriteRight.transform.localPosition;
		_Position.x				= _Width + InOffset;
		m_SpriteRight.transform.localPosition	= _Position;
		
		_Position				= m_SpriteDown.transform.localPosition;
		_Position.y				= -_Height - InOffset;
		m_SpriteDown.transform.localPosition	= _Position;
		
		_Position				= m_SpriteLeft.transform.localPosition;
		_Position.x				= -_Width - InOffset;
		m_SpriteLeft.transform.localPosition	= _Position;
		return;
	}
}
