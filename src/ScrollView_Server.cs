/*
 * Handles a server pick for a ListItem_Server row with a non-empty server string while a proxy
 * exists: it shows the wait indicator, closes the server drop list if open, and asks to enter that
 * game server.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_Server : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem || false == InItem is ListItem_Server) { return; }
		
		ListItem_Server tempInItem = (ListItem_Server)InItem;
		
		if( (null != NetworkClient.Instance.GetProxy()) && !string.IsNullOrEmpty(tempInItem.GetStringData())) {
			WaitProgress.Instance.Show();
			if( UIManager.Instance.GetPopup_ServerDropList() && UIManager.Instance.GetPopup_ServerDropList().IsVisible() ) {
				UIManager.Instance.GetPopup_ServerDropList().Hide();
			}
			NetworkClient.Instance.GetProxy().EnterGameServer(HostID.HostID_Server, RmiContext.SecureReliableSend, tempInItem.GetStringData());
		}
	}
}
