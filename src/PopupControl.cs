/*
 * Keeps a lazily created UIManager behind the static Instance property, plus private helpers that
 * show or hide groups of shop and lobby panels. Each helper reaches its panels through
 * UIManager.Instance, not through m_Instance, and passes the same visibility flag to every panel
 * in its group, so the pieces of one tab appear and disappear together.
 */
using UnityEngine;

public class PopupControl
{
	/// <summary>
	/// Created on the first read of Instance and reused on every later read.
	/// </summary>
	static UIManager m_Instance = null;

	public static UIManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new UIManager();
				if (m_Instance == null)
				{
					Logger.onError("failed to new PopupControl");
				}
			}
			return m_Instance;
		}
	}

	//---------------------------------- Gacha Tab --------------------------------
	private void GachaTabSetVisible(bool InVisible)
	{
		// Each panel is checked for null first, so the group shows whichever parts exist; the
		// getter is called again for the SetVisible call.
		if (UIManager.Instance.GetShopGachaBottomRight() != null)
			UIManager.Instance.GetShopGachaBottomRight().SetVisible(InVisible);
		if (UIManager.Instance.GetShopGachaCenter() != null)
			UIManager.Instance.GetShopGachaCenter().SetVisible(InVisible);
		if (UIManager.Instance.GetShopGachaRight() != null)
			UIManager.Instance.GetShopGachaRight().SetVisible(InVisible);
	}

	//---------------------------------- Weapon Tab --------------------------------
	private void WeaponTabSetVisible(bool InVisible)
	{
		if (UIManager.Instance.GetShopWeaponTop() != null)
			UIManager.Instance.GetShopWeaponTop().SetVisible(InVisible);
		if (UIManager.Instance.GetShopWeaponCenter() != null)
			UIManager.Instance.GetShopWeaponCenter().SetVisible(InVisible);
	}

	//---------------------------------- Character Tab --------------------------------
	private void CharacterTabSetVisible(bool InVisible)
	{
		if (UIManager.Instance.GetShopCharacterTop() != null)
			UIManager.Instance.GetShopCharacterTop().SetVisible(InVisible);
		if (UIManager.Instance.GetShopCharacterCenter() != null)
			UIManager.Instance.GetShopCharacterCenter().SetVisible(InVisible);
	}

	//---------------------------------- Item Tab --------------------------------
	private void ItemTabSetVisible(bool InVisible)
	{
		if (UIManager.Instance.GetShopItemTop() != null)
			UIManager.Instance.GetShopItemTop().SetVisible(InVisible);
		if (UIManager.Instance.GetShopItemCenter() != null)
			UIManager.Instance.GetShopItemCenter().SetVisible(InVisible);
	}

	//---------------------------------- Dia Tab --------------------------------
	private void DiaTabSetVisible(bool InVisible)
	{
		if (UIManager.Instance.GetShopDiaCenter() != null)
			UIManager.Instance.GetShopDiaCenter().SetVisible(InVisible);
	}

	//---------------------------------- Coin Tab --------------------------------
	private void CoinTabSetVisible(bool InVisible)
	{
		// Unlike most helpers here, this one and MenuLobbyVisible make no null check, so every
		// panel they touch must exist when they are called.
		UIManager.Instance.GetShopCoinCenter().SetVisible(InVisible);
	}

	//---------------------------------- Menu Lobby Visible --------------------------------
	private void MenuLobbyVisible(bool InVisible)
	{
		UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(InVisible);
		UIManager.Instance.GetMenuLobbyLeft().SetVisible(InVisible);
		UIManager.Instance.GetMenuLobbyBottomLeft().SetVisible(InVisible);
		UIManager.Instance.GetMenuLobbyTopRight().SetVisible(InVisible);
	}
};
