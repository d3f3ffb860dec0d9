/*
 * Closes this two-button popup when BtnOk or BtnCancel is clicked; both buttons only hide it, and
 * no other action follows.
 */
using UnityEngine;

public class PopUp_2Button : UIBase {
	void Awake() {
		InitEventDelegate(this, "OnClick");
	}

	void OnClick() {
		if (null == UIButton.current) {
			Logger.on("UIButton.current.null <- " + name);
			return;
		}
		Logger.on("[Popup_2Button] OnClick." + UIButton.current.name);
		switch (UIButton.current.name) {
			case "BtnOk":
				SetVisible(false);
				break;
			case "BtnCancel":
				SetVisible(false);
				break;
		}
	}
};
