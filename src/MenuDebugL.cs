/*
 * Holds serialized labels for a map name, a map index, four weapons and a red and a blue
 * character, and clears all eight references on destroy. Each public handler checks that its own
 * label is assigned; the weapon and character handlers also require non-empty label text. Each
 * handler reads only its own label.
 */
using UnityEngine;



public class MenuDebugL : UIBase {
	[SerializeField] private UILabel m_LabelMapName = null;
	[SerializeField] private UILabel m_LabelMapIndex = null;
	[SerializeField] private UILabel m_LabelWeapon0 = null;
	[SerializeField] private UILabel m_LabelWeapon1 = null;
	[SerializeField] private UILabel m_LabelWeapon2 = null;
	[SerializeField] private UILabel m_LabelWeapon3 = null;
	[SerializeField] private UILabel m_LabelCharacterRed = null;
	[SerializeField] private UILabel m_LabelCharacterBlue = null;
	
	void Start () {

	}

	void OnDestroy () {
		m_LabelMapName			= null;
		m_LabelMapIndex			= null;
		m_LabelWeapon0			= null;
		m_LabelWeapon1			= null;
		m_LabelWeapon2			= null;
		m_LabelWeapon3			= null;
		m_LabelCharacterRed		= null;
		m_LabelCharacterBlue	= null;
	}

	/// <summary>
	/// The map name and map index handlers check only that the label is assigned, not its text.
	/// </summary>
	public void OnChangeMapName() {
		if (null != m_LabelMapName) {

		}
	}

	public void OnChangeMapIndex() {
		if (null != m_LabelMapIndex) { 


		}
	}

	public void OnChangeWeapon0() {
		if (null != m_LabelWeapon0 && false == string.IsNullOrEmpty(m_LabelWeapon0.text)) {
		}
	}

	public void OnChangeWeapon1() {
		if (null != m_LabelWeapon1 && false == string.IsNullOrEmpty(m_LabelWeapon1.text)) {
		}
	}

	public void OnChangeWeapon2() {
		if (null != m_LabelWeapon2 && false == string.IsNullOrEmpty(m_LabelWeapon2.text)) {
		}
	}

	public void OnChangeWeapon3() {
		if (null != m_LabelWeapon3 && false == string.IsNullOrEmpty(m_LabelWeapon3.text)) {
		}
	}

	public void OnChangeCharacterRed() {
		if (null != m_LabelCharacterRed && false == string.IsNullOrEmpty(m_LabelCharacterRed.text)) {
		}
	}

	public void OnChangeCharacterBlue() {
		if (null != m_LabelCharacterBlue && false == string.IsNullOrEmpty(m_LabelCharacterBlue.text)) {
		}
	}
}
