/*
 * Scroll view whose item taps only log the row's main label.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_InviteMe : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem) { return; }
		
		Logger.on(InItem.m_LabelMain.text);
	}
}
