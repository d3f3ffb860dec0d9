/*
 * Shows the shop details of a character item and starts its purchase. Show looks up the inventory
 * and item-table entries for the given shop entry. It then sets the portrait for the item and its
 * pair item, fills the localized texts and binds one price slot per shop option, unless the item
 * is already owned without a time limit. A buy click runs OnBuyItem (money check, then
 * confirmation), then CallbackBuyItem, which records the request in m_ReqShopItemDB and sends
 * BuyItem to the server. While the popup is active, FixedUpdate refreshes the remaining-time label
 * on every physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Shop_CharacterDetail : PopupBase {
	// Sprites
	[SerializeField]	UISprite[]			m_CharacterSprite;

	// Labels
	[SerializeField]	UILabel				m_CharacterName;
	[SerializeField]	UILabel				m_ExplainMain;
	[SerializeField]	UILabel				m_RemainTime;

	// Labels : cost & description
	[SerializeField]	ListItem_Goods_Shop[]	m_BuyItems;
	
	[SerializeField]	GameObject			m_AlreadyBuyInfi;

	// Item
	ShopItemDB							m_MainShopDB = null;
	ItemTableData						m_Data = null;
	InvenDB								m_InvenDB = null;
	/// <summary>
	/// Price options for the shown item, in the order they are bound to m_BuyItems slots.
	/// </summary>
	List<ShopItemDB>					m_ShopDBList;

	/// <summary>
	/// The entry of the last purchase sent, read back through GetReqShopItemDB; reset by each
	/// successful Show.
	/// </summary>
	ShopItemDB							m_ReqShopItemDB = null;

	void	Awake()
	{
		m_ShopDBList = new List<ShopItemDB>();
	}

	protected override void	OnDestroy()
	{
		Util.DestroyArray<UISprite>( ref m_CharacterSprite );

		m_CharacterName = null;
		m_ExplainMain = null;
		m_RemainTime = null;

		Util.DestroyArray<ListItem_Goods_Shop>( ref m_BuyItems );

		m_MainShopDB = null;
		m_Data = null;
		m_InvenDB = null;
		m_ShopDBList = null;
		m_AlreadyBuyInfi = null;

		m_ReqShopItemDB = null;

		base.OnDestroy();
	}
	void	FixedUpdate()
	{
		if( false == this.gameObject.activeSelf )	{
			return;
		}

		RefreshRemainTime();
	}

	public void		Show( ShopItemDB shopDB, UIAtlas atlas )
	{
		m_MainShopDB = shopDB;

		// m_InvenDB may be null when the item is not owned, which hides the remaining-time label.
		m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( m_MainShopDB.m_ItemCode );
		m_Data = ClassSingleton<ItemManager>.Instance.GetItemData( m_MainShopDB.m_ItemCode );
		// Without item data, Show stops before filling anything, leaving the previous contents and
		// skipping Regist.
		if( null == m_Data )	{
			return;
		}

		if( null != m_CharacterSprite )	{
			// Portraits are indexed by team type as an int, so m_CharacterSprite needs an entry
			// for every team type value these items return. The pair item, when present, fills the
			// other team's portrait.
			int			teamType = (int)ModelManager.Instance.GetTeamType( m_MainShopDB.m_ItemCode );
			m_CharacterSprite[teamType].atlas = atlas;
			m_CharacterSprite[teamType].spriteName = string.Format( "{0}_large", m_Data.m_ImgName );

			ItemTableData				pairItemData = ClassSingleton<ItemManager>.Instance.GetItemData( m_Data.m_PairItemCode );
			if( null != pairItemData )	{
				teamType = (int)ModelManager.Instance.GetTeamType( pairItemData.m_ItemCode );
				m_CharacterSprite[teamType].atlas = atlas;
				m_CharacterSprite[teamType].spriteName = string.Format( "{0}_large", pairItemData.m_ImgName );
			}
		}
		
		// 캐릭터 이름 라벨
		m_CharacterName.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line );
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Desc );

		if( null != m_AlreadyBuyInfi )	{
			m_AlreadyBuyInfi.SetActive( false );
		}

		// 가격 표시
		m_ShopDBList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList( m_MainShopDB.m_Category, m_MainShopDB.m_ItemCode );
		if( null == m_BuyItems || 0 >= m_BuyItems.Length )	{
			return;
		}
		
		// Every slot is hidden first, so slots bound by an earlier Show do not stay visible. The
		// early returns above and below also skip the m_ReqShopItemDB reset and Regist.
		for( int i=0; i<m_BuyItems.Length; i++ )	{
			if( null == m_BuyItems[i] )	{
				continue;
			}

			m_BuyItems[i].gameObject.SetActive( false );
		}

		if( null == m_ShopDBList || 0 >= m_ShopDBList.Count )	{
			return;
		}

		InvenDB		invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( m_MainShopDB.m_ItemCode );
		// Slots are shown only when the item is not owned or owned without the infinity flag.
		// Example: three slots and two options show slots 0 and 1, and slot 2 stays hidden.
		if( null == invenDB || false == invenDB.m_bInfinity )	{
			for( int i=0; i<m_BuyItems.Length; i++ )	{
				if( null == m_BuyItems[i] )	{
					continue;
				}

				if( i < m_ShopDBList.Count )	{
					m_BuyItems[i].gameObject.SetActive( true );
					m_BuyItems[i].Set( m_ShopDBList[i], m_Data, OnBuyItem );
				}
			}	
		}
		else	{	// already buy
			if( null != m_AlreadyBuyInfi )	{
				m_AlreadyBuyInfi.SetActive( true );
			}
		}

		m_ReqShopItemDB = null;

		Regist( false, false );
	}

	protected override void			Open ()
	{
		base.Open();
	}
	
	public void			Hide()
	{
		Close();
	}	

	public void			OnClose()
	{
		Hide();
	}

	void				OnBuyItem( ShopItemDB shopDB )
	{
		int		curMoney = ClassSingleton<GameDocument>.Instance.GetMoney( shopDB.m_CostType );
		// The float cost is compared with the int balance. When money is short, Coin and Dia are
		// reported as they are and any other cost type is reported as Coin.
		if( shopDB.m_fCost > curMoney )	{
			switch( shopDB.m_CostType )	{
			case ShopCostType.Coin:
				ClassSingleton<EventController>.Instance.SendEventMessage( EEventType.NOT_ENOUGH_COST, ShopCostType.Coin ); 
				break;
			case ShopCostType.Dia:
				ClassSingleton<EventController>.Instance.SendEventMessage( EEventType.NOT_ENOUGH_COST, ShopCostType.Dia ); 
				break;
			default:
				ClassSingleton<EventController>.Instance.SendEventMessage( EEventType.NOT_ENOUGH_COST, ShopCostType.Coin ); 
				break;
			}
		}
		else	{
			// The confirmation box hands shopDB back to CallbackBuyItem as its object argument.
			string itemName = Util.AddEULLEUL( ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line ) );
			string msg = string.Format( ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_SHOP_BUY_QUESTION_EQUIP ), itemName );
			Messagebox.Instance.Show( msg, CallbackBuyItem, shopDB );
		}
	}

	void				CallbackBuyItem( object inShopDB )
	{
		if( null == inShopDB )	{
			return;
		}

		// Stored before sending, so whatever handles the server's reply can fetch it with
		// GetReqShopItemDB.
		m_ReqShopItemDB = (ShopItemDB)inShopDB;
		
		WaitProgress.Instance.Show();
		if( null != NetworkClient.Instance.GetProxy() )	{
			NetworkClient.Instance.GetProxy().BuyItem( NetworkClient.Instance.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, m_ReqShopItemDB.m_ShopNo );
		}
	}

	public override void RefreshLabel()	{
		if (null == m_Data)	{
			return;
		}

		m_CharacterName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

		if (null == m_ShopDBList)	{
			return;
		}
		
		// Only rebinds slots that have an option; slot visibility is not changed.
		for (int i = 0; i < m_BuyItems.Length; i++)	{
			if( i < m_ShopDBList.Count )	{
				m_BuyItems[i].Set(m_ShopDBList[i], m_Data, OnBuyItem);
			}
		}
	}

	void		RefreshRemainTime()
	{
		if( null == m_InvenDB )	{
			m_RemainTime.gameObject.SetActive( false );
			return;
		}

		int		remainTime = m_InvenDB.GetRemainTime();
		// Zero or less hides the label. int.MaxValue shows it with empty text. Any other value is
		// formatted by Util.GetStringItemRemainTime.
		if( 0 >= remainTime )	{
			m_RemainTime.gameObject.SetActive( false );
		}
		else	{
			m_RemainTime.gameObject.SetActive( true );
			if( int.MaxValue == remainTime )	{
				m_RemainTime.text = string.Empty;
			}
			else	{
				m_RemainTime.text = Util.GetStringItemRemainTime( remainTime, true );
			}		
		}
	}
	
	public ShopItemDB		GetReqShopItemDB()	{
		return m_ReqShopItemDB;
	}
}
