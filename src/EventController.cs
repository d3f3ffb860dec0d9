using System;
using System.Collections.Generic;

/// <summary>
/// Events sent between screens and managers through EventController.
/// </summary>
public enum EEventType
{
	ALARM_NEW_CHATTING,
	ALARM_NEW_DAILY,
	ALARM_NEW_MAIL,
	ALARM_NEW_SUB_CHATTING_ROOM,
	ALARM_NEW_SUB_CHATTING_WHISPER,
	ALARM_NEW_SUB_MAIL_GIFT,
	ALARM_NEW_SUB_MAIL_ITEM,
	CHANGE_LOBBY_MODE,
	EQUIP_CHANGE,
	NOT_ENOUGH_COST,
	OPEN_CHATTING,
	REFRESH_ACTIVE_ITEM,
	REFRESH_COUNT_ITEM,
	REFRESH_PERIOD_ITEM,
	REMOVE_ACTIVE_ITEM,
	REMOVE_COUNT_ITEM,
	REMOVE_PERIOD_ITEM,
	SHOP_CHARACTER_EQUIPPED,
	UPDATE_ADVERTISE,
}

/// <summary>
/// Hands each sent event with its data to every listener registered for that type, in the order
/// they were added.
/// </summary>
public class EventController : ClassSingleton<EventController>
{
	private Dictionary<EEventType, List<Action<object>>> m_Listeners = new Dictionary<EEventType, List<Action<object>>>();

	protected override void OnDestroy()
	{
		m_Listeners.Clear();
		base.OnDestroy();
	}

	/// <summary>
	/// The same listener is added only once per type.
	/// </summary>
	public void AddEventListener( EEventType InType, Action<object> InListener )
	{
		if ( null == InListener )
		{
			return;
		}

		List<Action<object>> listeners = null;
		if ( !m_Listeners.TryGetValue( InType, out listeners ) )
		{
			listeners = new List<Action<object>>();
			m_Listeners.Add( InType, listeners );
		}

		if ( !listeners.Contains( InListener ) )
		{
			listeners.Add( InListener );
		}
	}

	public void DeleteEventListener( EEventType InType, Action<object> InListener )
	{
		List<Action<object>> listeners = null;
		if ( m_Listeners.TryGetValue( InType, out listeners ) )
		{
			listeners.Remove( InListener );
		}
	}

	/// <summary>
	/// Listeners added or deleted by a listener take effect from the next send.
	/// </summary>
	public void SendEventMessage( EEventType InType, object InData )
	{
		List<Action<object>> listeners = null;
		if ( !m_Listeners.TryGetValue( InType, out listeners ) )
		{
			return;
		}

		Action<object>[] targets = listeners.ToArray();
		for ( int i = 0; i < targets.Length; ++i )
		{
			targets[i]( InData );
		}
	}
}
