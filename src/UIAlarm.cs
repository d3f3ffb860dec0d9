/*
 * Shows or hides an alarm sprite whenever the inspector-chosen event fires with a boolean payload;
 * Awake registers the listener and OnDestroy removes it.
 */
using UnityEngine;

public class UIAlarm : MonoBehaviour
{
	[SerializeField]
	private UISprite		m_SpriteAlarm;

	public EEventType		m_EEventType;
	
	private void Awake()
	{
		EventController.Instance.AddEventListener( m_EEventType, OnAlarm );
	}

	private void OnDestroy()
	{
		EventController.Instance.DeleteEventListener( m_EEventType, OnAlarm );
		m_SpriteAlarm = null;
	}
	
	private void OnAlarm( object InOn )
	{
		if ( null == m_SpriteAlarm || null == InOn )
			return;

		m_SpriteAlarm.enabled = (bool)InOn;
	}
}
