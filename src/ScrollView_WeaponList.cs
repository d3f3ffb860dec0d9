/*
 * Scroll view whose item taps only log the tapped item's GameObject name.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_WeaponList : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem) { return; }
		
		Logger.on("[ScrollView_WeaponList] OnSelectedItem." + InItem.name);
	}
}
