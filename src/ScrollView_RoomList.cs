/*
 * Handles a tap on a lobby room row. It looks the row's room number up in the lobby scene's room
 * table and records it as the room to enter. It then picks an action by room type: invitation
 * rooms are joined at once with an empty password, camera rooms are refused with a message, and
 * other types open the password menu.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_RoomList : ScrollViewBase {
	private SceneLobby			m_SceneLobby		= null;
	
	public override void OnSelectedItem( ListItemBase InItem ) {
		if(null == InItem) { return; }
		
		m_SceneLobby	= GameObject.Find("SceneLobby").GetComponent<SceneLobby>();
		
		if( (null == NetworkClient.Instance.GetProxy()) || (null == m_SceneLobby) || (null == m_SceneLobby.m_RoomLists)) { return; }

		if(m_SceneLobby.m_RoomLists.ContainsKey(InItem.GetIntData())) {
			ClassSingleton<GameDocument>.Instance.SetEnterRoomNumber(InItem.GetIntData());
			
			if((byte)ShareType.ROOM_TYPE.ROOM_TYPE_INVITATION == m_SceneLobby.m_RoomLists[InItem.GetIntData()].byType) {
				NetworkClient.Instance.GetProxy().JoinRoom(HostID.HostID_Server, RmiContext.SecureReliableSend, InItem.GetIntData(), string.Empty);
			} else if((byte)ShareType.ROOM_TYPE.ROOM_TYPE_CAMERA == m_SceneLobby.m_RoomLists[InItem.GetIntData()].byType) { // 옵저버
				// Camera rooms get one of two refusal texts, chosen by whether the match type is
				// zombie attack.
				if(m_SceneLobby.m_RoomLists[InItem.GetIntData()].eMatchType == ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK) {
					Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_NOT_JOIN_SINGLE_MODE));
				} else {
					Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_NOT_JOIN_PRACTICE_ROOM));
				}
			} else {
				UIManager.Instance.GetMenuRoomListPassword().SetVisible(true);
			}
			
		} else {
			Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_ROOMLIST_NO_ROOMNUMBER));
		}
	}
}
