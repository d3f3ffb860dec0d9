/*
 * Pulses a warning label's alpha while it has text; Set writes a localized message formatted with
 * InTime, or clears it when InTime is negative, which stops the pulse.
 */
using UnityEngine;

public class MasterWarning : UIBase {
	[SerializeField] private UILabel	m_LabelWarning = null;
	
	private float m_Angle = 0.0f;
	
	void OnDestroy() {
		m_LabelWarning	= null;
	}

	void Update() {
		if( null == m_LabelWarning || string.IsNullOrEmpty(m_LabelWarning.text)) { return; }

		// The angle grows 200 degrees per second and wraps at 180, so the sine stays between 0 and
		// 1 and alpha runs from 0.4 to 1, one pulse every 0.9 seconds.
		m_Angle += Time.deltaTime * 200.0f;
		
		if (180.0f < m_Angle) {
			m_Angle -= 180.0f;
		}
		
		float alpha = Mathf.Sin(m_Angle * Mathf.Deg2Rad);
		alpha = (alpha * 0.6f) + 0.4f;
		m_LabelWarning.alpha = alpha;
	}

	public void Set(int InTime) {
		if (null != m_LabelWarning) {
			if (0 > InTime) {
				m_LabelWarning.text = string.Empty;
			} else {
				m_LabelWarning.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MASTER_WARNIG), InTime);
			}
		}
	}
}
