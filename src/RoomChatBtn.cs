/*
 * Toggles the chat input panel between shown and hidden on each RoomChatBtn click, and does
 * nothing if UIManager has no chat input.
 */
using UnityEngine;

public class RoomChatBtn : UIBase {
	void Awake() {
		InitEventDelegate(this, "OnClick");
	}

	void OnClick() {
		if (null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}
		Logger.on("[RoomChatBtn] OnClick." + UIButton.current.name);
		switch (UIButton.current.name) {
			case "RoomChatBtn":
				if (null != UIManager.Instance.GetChattingInput()) {
					UIManager.Instance.GetChattingInput().SetVisible(!UIManager.Instance.GetChattingInput().IsVisible());
				}
				break;
		}
	}
};
