/*
 * Shows one toast at a time in a single label. Add queues a message; Update displays the head
 * entry, counts its life down by Time.deltaTime and drops it at zero. With c_LifeTime at 1.0, each
 * message stays about one second before the next appears. Equip-change events, subscribed in Start
 * and removed in OnDestroy, feed item messages into Add.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToastMessage : UIBase
{
	private const float	c_LifeTime = 1.0f;

	private class ToastMsgData
	{
		public float	m_LifeTime;
		public string	m_Message = string.Empty;

		public ToastMsgData()
		{
		}

		public void Set( string InMsg, float InTime )
		{
			m_Message = InMsg;
			m_LifeTime = InTime;
		}
	}

	/**********************************************************************/
	[SerializeField]
	private UILabel							m_LabelMessage;
	
	private List<ToastMsgData>				m_DataList = new List<ToastMsgData>();
	
	/**********************************************************************/

	private void Start()
	{
		EventController.Instance.AddEventListener( EEventType.EQUIP_CHANGE, HandleEquipChange );
	}

	private void OnDestroy()
	{
		m_LabelMessage = null;
		Util.DestroyList<ToastMsgData>( ref m_DataList );

		EventController.Instance.DeleteEventListener( EEventType.EQUIP_CHANGE, HandleEquipChange );
	}
	
	/// <summary>
	/// The payload is cast to sEQUIP_CHANGE and the item's localized name goes through
	/// Util.AddEULLEUL before formatting; unknown item codes add nothing.
	/// </summary>
	public void HandleEquipChange( object InData )
	{
		if ( null == InData ) return;

		sEQUIP_CHANGE kEQUIP_CHANGE = (sEQUIP_CHANGE)InData;
		ItemTableData itemData = ItemManager.Instance.GetItemData( kEQUIP_CHANGE.CurItemCode );
		if ( null != itemData )
		{
			string itemName = Util.AddEULLEUL( LanguageManager.Instance.Get( itemData.m_Name1Line ) );
			string msg = string.Format( LanguageManager.Instance.Get( ETextCode.CF1_EQUIP_MESSAGE ), itemName );
			Add( msg );
		}
	}

	public void Add( string InMsg )
	{
		if ( null == m_LabelMessage || null == m_DataList || string.IsNullOrEmpty( InMsg ) )
			return;

		// Entries leave the list as soon as their life reaches zero, so any queued copy of the
		// same text blocks the new one.
		for ( int i=0;i<m_DataList.Count; ++i )
		{
			if ( InMsg == m_DataList[i].m_Message &&
				 0f < m_DataList[i].m_LifeTime )
				return;
		}

		ToastMsgData kData = new ToastMsgData();
		kData.Set( InMsg, c_LifeTime );
		m_DataList.Add( kData );
	}
	
	private void Update()
	{
		m_LabelMessage.text = string.Empty;

		int count = m_DataList.Count;
		if ( 0 < count && null != m_LabelMessage )
		{
			m_LabelMessage.text = m_DataList[0].m_Message;
			// Only the head entry ages; the rest wait with their full life.
			m_DataList[0].m_LifeTime -= Time.deltaTime;

			if ( 0f >= m_DataList[0].m_LifeTime )
				m_DataList.RemoveAt(0);
		}
	}
}
