/*
 * Opens or closes the chat-user popup when a chat line is tapped. Taps on the player's own lines
 * are ignored, and lines with no user number or nickname hide the popup. Any other line places the
 * popup next to the tap and gives it that user's number and nickname.
 */
using UnityEngine;

using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class ScrollView_ChatMessage : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem) { return; }
		
		if(ClassSingleton<GameDocument>.Instance.GetPlayerDB().GetUserNo() == InItem.GetIntData()) { return; }
		
		if(0 == InItem.GetIntData() || string.IsNullOrEmpty(InItem.GetStringData())) {
			if(UIManager.Instance.GetChattingPopup()) {
				UIManager.Instance.GetChattingPopup().SetVisible(false);
			}
			
			return;
		}
		
		if(UIManager.Instance.GetChattingPopup()) {
			UIManager.Instance.GetChattingPopup().SetVisible(true);
			
			Vector3 	worldOffset	= InItem.transform.position;
			float		offset		= -0.1f;
			
			// Example: a line at y 0.3 is above -0.1, so the balloon is toggled off and the popup
			// moves up 0.2/1.8 ≈ 0.111; a line at y -0.5 toggles it on and moves up only 0.075/1.8
			// ≈ 0.042.
			if(offset < worldOffset.y) {
				UIManager.Instance.GetChattingPopup().ToggleBallon(false);
				worldOffset.y += 0.2f / 1.8f;
			} else {
				UIManager.Instance.GetChattingPopup().ToggleBallon(true);
				worldOffset.y += 0.075f / 1.8f;
			}
			
			worldOffset.x = UICamera.lastWorldPosition.x + 0.5f / 1.8f;
			
			UIManager.Instance.GetChattingPopup().transform.position = worldOffset;
			
			UIManager.Instance.GetChattingPopup().SetTargetUserNo(InItem.GetIntData());
			UIManager.Instance.GetChattingPopup().SetTargetNickname(InItem.GetStringData());
			
			Logger.on("[ScrollView_ChatMessage] OnSelectedItem." + InItem.m_LabelMain.text);
		}
	}
}
