using UnityEngine;

public class PopupControl
{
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
	private void GachaTabSetVisible(bool Invisible)
	{
		if (UIManager.Instance.GetShopGachaBottomRight() != null)
			UIManager.Instance.GetShopGachaBottomRight().SetVisible(Invisible);
		if (UIManager.Instance.GetShopGachaCenter() != null)
			UIManager.Instance.GetShopGachaCenter().SetVisible(Invisible);
		if (UIManager.Instance.GetShopGachaRight() != null)
			UIManager.Instance.GetShopGachaRight().SetVisible(Invisible);
	}

	//---------------------------------- Weapon Tab --------------------------------
	private void WeaponTabSetVisible(bool Invisible)
	{
		if (UIManager.Instance.GetShopWeaponTop() != null)
			UIManager.Instance.GetShopWeaponTop().SetVisible(Invisible);
		if (UIManager.Instance.GetShopWeaponCenter() != null)
			UIManager.Instance.GetShopWeaponCenter().SetVisible(Invisible);
	}

	//---------------------------------- Character Tab --------------------------------
	private void CharacterTabSetVisible(bool Invisible)
	{
		if (UIManager.Instance.GetShopCharacterTop() != null)
			UIManager.Instance.GetShopCharacterTop().SetVisible(Invisible);
		if (UIManager.Instance.GetShopCharacterCenter() != null)
			UIManager.Instance.GetShopCharacterCenter().SetVisible(Invisible);
	}

	//---------------------------------- Item Tab --------------------------------
	private void ItemTabSetVisible(bool Invisible)
	{
		if (UIManager.Instance.GetShopItemTop() != null)
			UIManager.Instance.GetShopItemTop().SetVisible(Invisible);
		if (UIManager.Instance.GetShopItemCenter() != null)
			UIManager.Instance.GetShopItemCenter().SetVisible(Invisible);
	}

	//---------------------------------- Dia Tab --------------------------------
	private void DiaTabSetVisible(bool Invisible)
	{
		if (UIManager.Instance.GetShopDiaCenter() != null)
			UIManager.Instance.GetShopDiaCenter().SetVisible(Invisible);
	}

	//---------------------------------- Coin Tab --------------------------------
	private void CoinTabSetVisible(bool Invisible)
	{
		UIManager.Instance.GetShopCoinCenter().SetVisible(Invisible);
	}

	//---------------------------------- Menu Lobby Visible --------------------------------
	private void MenuLobbyVisible(bool Invisible)
	{
		UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(Invisible);
		UIManager.Instance.GetMenuLobbyLeft().SetVisible(Invisible);
		UIManager.Instance.GetMenuLobbyBottomLeft().SetVisible(Invisible);
		UIManager.Instance.GetMenuLobbyTopRight().SetVisible(Invisible);
	}
};
