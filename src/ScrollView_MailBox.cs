/*
 * Handles button taps inside mailbox rows. Only a ReceiveBtn press on a ListItem_MailBoxItem row
 * acts, and only while a proxy exists. It queues the row data for the receive popup, requests the
 * mail using the row's byte and long data, shows the wait indicator and stores the data on the
 * mailbox center.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_MailBox : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem || null == UIButton.current) { return; }
		
		ListItem_MailBoxItem tempItem = null;
		
		if(InItem is ListItem_MailBoxItem) {
			tempItem = (ListItem_MailBoxItem)InItem;
		}
		
		if(null == tempItem) { return; }
		
		switch(UIButton.current.name) {
			case "ReceiveBtn":
				if(null != NetworkClient.Instance.GetProxy()) {
					if(null != tempItem.GetData() && UIManager.Instance.GetPopUp_MailReceive()) { UIManager.Instance.GetPopUp_MailReceive().AddData(tempItem.GetData()); }
					NetworkClient.Instance.GetProxy().RecvMail(HostID.HostID_Server, RmiContext.SecureReliableSend, tempItem.GetByteData(), tempItem.GetLongData());
					WaitProgress.Instance.Show();
					
					if(UIManager.Instance.GetMailBoxCenter()) {
						UIManager.Instance.GetMailBoxCenter().SetRecvMailData(tempItem.GetData());
					}
				}
			break;
		}
	}
}
