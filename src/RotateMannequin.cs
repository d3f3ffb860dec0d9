/*
 * Routes clicks to the current scene's OnClick handler and lets callers turn this object's
 * BoxCollider on or off through OnOff.
 */
using UnityEngine;

public class RotateMannequin : UIBase {
	BoxCollider		m_BoxCollider;

	void Awake() {
		InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
	}

	public void OnOff(bool InOn)
	{
		// The collider is looked up on first use and cached; without one, OnOff does nothing.
		if (null == m_BoxCollider)
		{
			m_BoxCollider = GetComponent<BoxCollider>();
			if (null == m_BoxCollider)
			{
				return;
			}
		}
		m_BoxCollider.enabled = InOn;
	}
};
