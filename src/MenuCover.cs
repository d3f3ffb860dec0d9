/*
 * Arranges its cover sprite as a background on Awake and drops the reference on destroy.
 */
using UnityEngine;

public class MenuCover : UIBase {
	[SerializeField] private UISprite	m_SpriteCover = null;
	
	void Awake() {
        Util.ArrangeBackground(m_SpriteCover);
    }
	
	void OnDestroy () {
		m_SpriteCover = null;
	}
}
