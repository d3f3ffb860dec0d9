/*
 * Handles a tap on a blocked-user row by asking the server to unblock that row's user number, when
 * a network proxy exists.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_BlockUser : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem || 0 == InItem.GetIntData() ) { return; }
		
		if(null != NetworkClient.Instance.GetProxy()) {
			NetworkClient.Instance.GetProxy().UnBlockUser(HostID.HostID_Server, RmiContext.SecureReliableSend, InItem.GetIntData());
		}
	}
}
