/*
 * Handles taps on whisper-room rows. OutBtn removes the room keyed by the row's label and
 * refreshes the room list. Any other tap opens that room for typing: it stores its nickname and
 * user number, switches the chat panels to whisper mode and clears both chatting alarms.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_WhisperRoom : ScrollViewBase {
	public override void OnSelectedItem( ListItemBase InItem )
	{
		if(null == InItem || null == UIButton.current) { return; }
		
		ListItem_WhisperRoom tempItem = null;
		
		if(InItem is ListItem_WhisperRoom) {
			tempItem = (ListItem_WhisperRoom)InItem;
		}
		
		if(null == tempItem) { return; }
		
		// UIButton.current is the button that raised this selection, and its object name picks the
		// action.
		switch(UIButton.current.name) {
			case "OutBtn":
				if(UIManager.Instance.GetWhisperRoomListPanel()) { 
					ClassSingleton<WhisperRoomManager>.Instance.DelRoom(InItem.GetLabelMainText());
					UIManager.Instance.GetWhisperRoomListPanel().RefreshUI();
				} 
			break;
		default:
			// 해당 방을 선택하면 바로 입력대기 팝업을 띄워준다.
			if(UIManager.Instance.GetChattingTopRight()) { 
				ClassSingleton<GameDocument>.Instance.SetWhisperRoomTargetNickname(InItem.GetLabelMainText());
				ClassSingleton<GameDocument>.Instance.SetWhisperTargetUserNo(InItem.GetIntData());
				UIManager.Instance.GetChattingTopRight().OnOffNormalWithWhisperRoom(true, false, false);
			}
			
			if(UIManager.Instance.GetWhisperCover()) { 
				UIManager.Instance.GetWhisperCover().SetVisible(true);
				// The cover reads the nickname back from GameDocument, which was set above only if
				// the top-right chat panel exists.
				UIManager.Instance.GetWhisperCover().SetNickname(ClassSingleton<GameDocument>.Instance.GetWhisperRoomTargetNickname());
			}
			if(UIManager.Instance.GetChatMessageListPanel()) { 
				UIManager.Instance.GetChatMessageListPanel().ChangeTab();
			}
			
			if(UIManager.Instance.GetChattingRight()) { 
				UIManager.Instance.GetChattingRight().OnOffInputSelected(true);
				UIManager.Instance.GetChattingRight().SetActiveInputObj(true, false);
			}
			
			ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_CHATTING, false);
			ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.ALARM_NEW_SUB_CHATTING_WHISPER, false);
			break;
		}
	}
}
