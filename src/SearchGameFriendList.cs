/*
 * UI panel that adds nothing to UIBase.
 */
using UnityEngine;

public class SearchGameFriendList : UIBase {
	
}
