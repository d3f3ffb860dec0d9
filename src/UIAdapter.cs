/*
 * Forwards press, click, drag and touch-over events from a UI object to a receiver GameObject
 * through SendMessage, packed into UIMessage. Each handler first defaults Receiver to the parent
 * and Message to this object's name, caching both on the component. It then sends OnUIPress,
 * OnUIClick, OnUIDrag or OnUITouchOver, and a receiver without that method is ignored. The drag
 * start, over, out and end hooks are empty virtuals that subclasses can override.
 */
using UnityEngine;

/// <summary>
/// Carries an event name plus three untyped parameters; OnPress puts the press state in Param3 and
/// OnDrag puts the drag delta in Param1.
/// </summary>
public class UIMessage
{
	public UIMessage( string InMsg, object InPrm1, object InPrm2, object InParam3 )
	{
		this.Message = InMsg;
		Param1 = InPrm1;
		Param2 = InPrm2;
		Param3 = InParam3;
	}

	public string Message { get; set; }
	public object Param1 { get; set; }
	public object Param2 { get; set; }
	public object Param3 { get; set; }
}

public class UIAdapter : MonoBehaviour
{
	/**********************************************************************/
	public GameObject		Receiver;
	
	[HideInInspector]
	public object			Param1;
	[HideInInspector]
	public object			Param2;
	[HideInInspector]
	public object			Param3;
	
	/// <summary>
	/// Stays empty until the first event sets it to the GameObject name; later renames are not
	/// picked up.
	/// </summary>
	public string			Message = string.Empty;
	
	public Vector3			m_BeginLocalPos = Vector3.zero;

	/**********************************************************************/
	public virtual void OnPress( bool InPress )
	{
		// The parent is cached only once, so later re-parenting does not change the receiver; a
		// root object with no Receiver sends nothing.
		if ( null == Receiver &&
			 null != transform.parent && null != transform.parent.gameObject )
		{
			Receiver = transform.parent.gameObject;
		}

		if ( null != Receiver )
		{
			if ( string.IsNullOrEmpty( Message ) )
				Message = gameObject.name;
			
			UIMessage uiMSG = new UIMessage( this.Message, Param1, Param2, InPress );		
			Receiver.SendMessage( "OnUIPress", uiMSG, SendMessageOptions.DontRequireReceiver );
			
			uiMSG = null;
		}
	}
	
	public virtual void OnClick()
	{
		if ( null == Receiver &&
			 null != transform.parent && null != transform.parent.gameObject )
		{
			Receiver = transform.parent.gameObject;
		}

		if ( null != Receiver )
		{
			if ( string.IsNullOrEmpty( Message ) )
				Message = gameObject.name;
			
			UIMessage uiMSG = new UIMessage( this.Message, Param1, Param2, Param3 );		
			Receiver.SendMessage( "OnUIClick", uiMSG, SendMessageOptions.DontRequireReceiver );
			
			uiMSG = null;
		}
	}
	
	public virtual void OnDragStart()
	{
	}

	public virtual void OnDragStart( object InObj )
	{
	}

	public virtual void OnDragOver( object InObj )
	{
	}

	public virtual void OnDragOut( object InObj )
	{

	}

	public virtual void OnDrag( Vector2 InObj )
	{
		if ( null == Receiver &&
			 null != transform.parent && null != transform.parent.gameObject )
		{
			Receiver = transform.parent.gameObject;
		}

		if ( null != Receiver )
		{
			if ( string.IsNullOrEmpty( Message ) )
				Message = gameObject.name;
			
			UIMessage uiMSG = new UIMessage( this.Message, InObj, Param2, Param3 );	
			Receiver.SendMessage( "OnUIDrag", uiMSG, SendMessageOptions.DontRequireReceiver );
			
			uiMSG = null;
		}
	}

	public virtual void OnDragEnd()
	{
	}

	public virtual void OnTouchOver()
	{
		if ( null == Receiver &&
			 null != transform.parent && null != transform.parent.gameObject )
		{
			Receiver = transform.parent.gameObject;
		}

		if ( null != Receiver )
		{
			if ( string.IsNullOrEmpty( Message ) )
				Message = gameObject.name;
			
			UIMessage uiMSG = new UIMessage( this.Message, Param1, Param2, Param3 );		
			Receiver.SendMessage( "OnUITouchOver", uiMSG, SendMessageOptions.DontRequireReceiver );
			
			uiMSG = null;
		}
	}
}
