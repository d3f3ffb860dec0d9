/*
 * Handles mission rows with the mailbox row type and receive request. A ReceiveBtn press, while a
 * proxy exists, queues the row data for the mail-receive popup, sends RecvMail with the row's byte
 * and long data, and shows the wait indicator.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_Mission : ScrollViewBase {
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
				}
			break;
		}
	}
}
