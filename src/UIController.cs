/*
 * A lazily created singleton that shows or hides pairs of lobby menus for the home, character,
 * weapon and item tabs, all fetched through UIManager. The first read of Instance runs Init, which
 * looks up a mask object under the room-list menu, so UIManager and that menu must already exist
 * by then. Each tab method sets both of its menus to the same visibility.
 */
using UnityEngine;

/* =============================================================
 * UIController
 */

/// <summary>
/// UIController
/// </summary>
public class UIController
{
    //------------------------------------------------------------

	#region "Field"

	private static UIController m_Instance	= null;
	private GameObject m_Mask;

	#endregion
    
	//------------------------------------------------------------
	
	#region "Public Method"

	public static UIController Instance
	{
		get 
		{
			if( null == m_Instance )
			{
				m_Instance = new UIController();
				if( null == m_Instance )
				{
					Logger.onError( "failed to new UIManager" );
				}
				else
				{
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}
	
	void Init()
	{
		// The child must be named exactly "Sprite(Mask)"; if the lookup finds nothing, reading
		// gameObject from the null result throws.
		m_Mask = UIManager.Instance.GetMenuRoomListRight().transform.Find("Sprite(Mask)").gameObject;
	}

	public void HomeTabVisible(bool InVisible)
	{
		if(UIManager.Instance.GetMenuRoomListRight().IsVisible())
		{
		}
		UIManager.Instance.GetMenuLobbyBottomRight().SetVisible(InVisible);
		UIManager.Instance.GetMenuLobbyTopRight().SetVisible(InVisible);

	}

	public void CharTabVisible(bool InVisible)
	{
		if(UIManager.Instance.GetMenuRoomListRight().IsVisible())
		{
		}
		UIManager.Instance.GetCharacterTopRight().SetVisible(InVisible);
		UIManager.Instance.GetCharacterRight().SetVisible(InVisible);
	}

	public void WeaponTabVisible(bool InVisible)
	{
		if(UIManager.Instance.GetMenuRoomListRight().IsVisible())
		{
			// The mask is switched on whenever the room list is visible, whatever InVisible is,
			// and nothing in this class switches it off.
			m_Mask.SetActive(true);
			Logger.on("[UIController] WeaponTabVisible true");
		}
		UIManager.Instance.GetWeaponRight().SetVisible(InVisible);
		UIManager.Instance.GetWeaponTopRight().SetVisible(InVisible);
	}

	public void ItemTabVisible(bool InVisible)
	{
		if(UIManager.Instance.GetMenuRoomListRight().IsVisible())
		{
		}
		UIManager.Instance.GetItemRight().SetVisible(InVisible);
		UIManager.Instance.GetItemTopRight().SetVisible(InVisible);
	}
	

    #endregion
}
