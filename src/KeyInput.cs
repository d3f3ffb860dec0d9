/*
 * Captures a new key or mouse button for one keyboard action. SetLabel places the key-down marker
 * next to a label and records the action. Update then watches for clicks and key presses and
 * passes the input to ApplyNewKey, which stores it in OptionData and refreshes the matching
 * keyboard UI.
 */
using UnityEngine;

public class KeyInput : UIBase
{
	[SerializeField]
	private UISprite	m_SpriteMask	= null;
	[SerializeField]
	private GameObject	m_KeyDownPivot	= null;

	/// <summary>
	/// LAST means no action is waiting for a key, and Update does nothing.
	/// </summary>
	private PCKeyboard	m_PCKeyboard	= PCKeyboard.LAST;

	private Rect		m_Rect			= new Rect();

	void Awake()
	{
		Util.ArrangeBackground(m_SpriteMask);
	}

	void OnDestroy()
	{
		m_SpriteMask	= null;
	}

	public void SetLabel(UILabel InLabel, PCKeyboard InPCKey)
	{
		if (null == InLabel || null == m_KeyDownPivot)
			return;

		Vector3 pos = InLabel.transform.localPosition;
		pos.x -= 1f;
		m_KeyDownPivot.transform.localPosition = pos;

		m_PCKeyboard = InPCKey;
	}

	public void OnClose()
	{
		m_PCKeyboard = PCKeyboard.LAST;

		SetVisible(false);
	}

	void Update()
	{
		if (null == m_KeyDownPivot || m_PCKeyboard == PCKeyboard.LAST)
			return;

		bool bMouseDown = false;
		bool bUiProcess = false;

		for (int i = 0; i < 3; i++) {
			if (Input.GetMouseButtonDown(i)) {
				bMouseDown = true;

				// The click area is 200 by 26, starts at the marker and is centered on it
				// vertically. The mouse is mapped to a centered space 720 units high: on a
				// 1280x720 screen, a click at (640,360) becomes (0,28).
				m_Rect.Set(m_KeyDownPivot.transform.localPosition.x, m_KeyDownPivot.transform.localPosition.y - 13f, 200f, 26f);
				Vector3 posMouse = Input.mousePosition;
				posMouse.x -= Screen.width * 0.5f;
				posMouse.y -= Screen.height * 0.5f;
				posMouse *= 720f / Screen.height;
				posMouse.y += 28f;

				if (m_Rect.Contains(posMouse)) {
					ApplyNewKey(KeyCode.Mouse0 + i);
					OnClose();
					bUiProcess = true;
					return;
				}
			}
		}

		// A click outside the area cancels without changing the binding. Other keys apply unless
		// they are mouse codes, which only the click path assigns.
		if (bMouseDown && !bUiProcess) {
			OnClose();
		} else if (KeyCode.None != UICamera.currentKey) {
			if (KeyCode.Mouse0 > UICamera.currentKey || KeyCode.Mouse6 < UICamera.currentKey) {
				ApplyNewKey(UICamera.currentKey);
				OnClose();
			}
		}
	}

	private void ApplyNewKey(KeyCode InKeyCode)
	{
		Logger.on("[KeyInput] ApplyNewKey." + InKeyCode.ToString());

		if (OptionData.Instance.IsSameKeyboard(m_PCKeyboard, InKeyCode))
			return;

		PCKeyboard pckeyboard = OptionData.Instance.GetPCKeyboard(InKeyCode);
		// An unbound key is assigned directly; a key already used by another action swaps the two
		// bindings.
		if (PCKeyboard.LAST == pckeyboard) {
			OptionData.Instance.SetKeyboard(m_PCKeyboard, InKeyCode);
		} else {
			OptionData.Instance.SwitchKeyboard(pckeyboard, m_PCKeyboard);
		}

		if (ClassSingleton<GameDocument>.Instance.GetScene() && ClassSingleton<GameDocument>.Instance.GetScene() is SceneGameMulti) {
			if (UIManager.Instance.GetPC_KeyboardInGame())
				UIManager.Instance.GetPC_KeyboardInGame().RefreshKeyboardUI();
		} else {
			if (UIManager.Instance.GetPC_OptionPopupCenter())
				UIManager.Instance.GetPC_OptionPopupCenter().RefreshKeyboardUI();
		}
	}
}
