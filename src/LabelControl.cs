/*
 * Fills the UILabel on the same GameObject with localized text looked up by m_TextIndex in Awake,
 * and again whenever SetText changes the index or RefreshText runs.
 */
using UnityEngine;


[RequireComponent(typeof(UILabel))]
public class LabelControl : MonoBehaviour {
	[HideInInspector][SerializeField] private int m_TextIndex;
	private UILabel m_CurLabel;

	void Awake() {
		m_CurLabel = gameObject.GetComponent<UILabel>();
		m_CurLabel.text = ClassSingleton<LanguageManager>.Instance.Get( m_TextIndex );
	}

	void OnDestroy() {
		m_CurLabel = null;
	}

	public int GetCurTextIndex() {
		return m_TextIndex;
	}

	/// <summary>
	/// An unchanged index does nothing; call RefreshText to re-read the same index.
	/// </summary>
	public void SetText( int index ) {
		if( m_TextIndex != index ) {
			m_TextIndex = index;
			RefreshText();
		}
	}

	public void RefreshText() {
		if( null == m_CurLabel ) {
			m_CurLabel = gameObject.GetComponent<UILabel>();
		}
		m_CurLabel.text = ClassSingleton<LanguageManager>.Instance.Get( m_TextIndex );
	}
}
