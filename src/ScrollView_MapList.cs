/*
 * Scroll view whose item selection does nothing beyond a null check.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_MapList : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem) { return; }
	}
}
