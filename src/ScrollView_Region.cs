/*
 * Handles a region pick: if the logo menu exists, it saves the row's string as the region
 * preference, then starts the logo flow.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_Region : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem || false == InItem is ListItem_Region) { return; }
		
		ListItem_Region tempInItem = (ListItem_Region)InItem;
		
		if(UIManager.Instance.GetMenuLogoCenter()) { 
			PlayerPrefs.SetString(PlayerPrefsProp.Region, tempInItem.GetStringData());
			
			UIManager.Instance.GetMenuLogoCenter().DoStart();
		}
	}
}
