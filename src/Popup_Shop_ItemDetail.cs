/*
 * Shows the shop details of a general item, with its texture, localized name and description, and
 * one price slot per shop option. Slots are bound with both a buy callback and an advertisement
 * callback. Unlike the character and weapon popups, there is no check for permanent ownership and
 * the purchase request is not recorded. FixedUpdate refreshes the remaining-time label while the
 * popup is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Shop_ItemDetail : PopupBase {
	// UITexture
	[SerializeField]	UITexture			m_ItemImg;
	
	// Labels
	[SerializeField]	UILabel				m_ItemName;
	[SerializeField]	UILabel				m_ExplainMain;
	[SerializeField]	UILabel				m_RemainTime;

	// Labels : cost & description
	[SerializeField]	ListItem_Goods_Shop[]	m_BuyItems;

	// Item
	ShopItemDB							m_MainShopDB = null;
	ItemTableData						m_Data = null;
	InvenDB								m_InvenDB = null;
	List<ShopItemDB>					m_ShopDBList;

	void	Awake()
	{
		m_ShopDBList = new List<ShopItemDB>();
	}

	protected override void	OnDestroy()
	{
		m_ItemImg = null;
		m_ItemName = null;
		m_ExplainMain = null;
		m_RemainTime = null;

		Util.DestroyArray<ListItem_Goods_Shop>( ref m_BuyItems );

		m_MainShopDB = null;
		m_Data = null;
		m_InvenDB = null;
		m_ShopDBList = null;

		base.OnDestroy();
	}
	void	FixedUpdate()
	{
		if( false == this.gameObject.activeSelf )	{
			return;
		}

		RefreshRemainTime();
	}
	
	public void		Show( ShopItemDB shopDB, Texture itemTexture )
	{
		m_MainShopDB = shopDB;

		// m_InvenDB stays null for an unowned item, which keeps the remaining-time label hidden.
		m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( m_MainShopDB.m_ItemCode );
		m_Data = ClassSingleton<ItemManager>.Instance.GetItemData( m_MainShopDB.m_ItemCode );
		// A missing item-table entry returns before any widget is touched and before Regist.
		if( null == m_Data )	{
			return;
		}
		
		m_ItemImg.mainTexture = itemTexture;

		// 캐릭터 이름 라벨
		m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line );
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Desc );

		// 가격 표시
		m_ShopDBList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList( m_MainShopDB.m_Category, m_MainShopDB.m_ItemCode );
		// Slots are not null-checked here; slots beyond the list are hidden.
		if( null == m_ShopDBList )	{
			return;
		}
		
		// Slots with an option are shown and bound; the rest are hidden. Example: four slots and
		// one option show slot 0 only.
		for( int i=0; i<m_BuyItems.Length; i++ )	{
			if( i < m_ShopDBList.Count )	{
				m_BuyItems[i].gameObject.SetActive( true );
				m_BuyItems[i].Set( m_ShopDBList[i], m_Data, OnBuyItem, OnAdvertise );
			}
			else	{
				m_BuyItems[i].gameObject.SetActive( false );
			}
		}
		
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
		// A cost type other than Coin or Dia is reported as Coin when money is short.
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
			// Unlike the character popup, the name is inserted without Util.AddEULLEUL.
			string msg = string.Format( ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_SHOP_BUY_QUESTION ), ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line ) );
			Messagebox.Instance.Show( msg, CallbackBuyItem, shopDB );
		}
	}

	void				OnAdvertise( int shopNo )
	{
		// The coroutine runs on this popup, so Unity stops it if this object is deactivated or
		// destroyed.
		StartCoroutine(ClassSingleton<AdvertisementMgr>.Instance.OnAdvertisement(AdvertisementMgr.ADPlacementID.shopAD, shopNo));
	}

	void				CallbackBuyItem( object inShopDB )
	{
		// The cast and the proxy call have no null checks, and nothing is stored for a later reply
		// lookup.
		ShopItemDB		proShopDB = (ShopItemDB)inShopDB;
		
		WaitProgress.Instance.Show();
		NetworkClient.Instance.GetProxy().BuyItem( NetworkClient.Instance.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, proShopDB.m_ShopNo );
	}

	public override void RefreshLabel()	{
		if (null == m_Data)	{
			return;
		}
		
		m_ItemName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);
		
		if (null == m_ShopDBList)	{
			return;
		}
		
		// Rebinds the text of bound slots after a language change; visibility stays as Show left
		// it.
		for (int i = 0; i < m_BuyItems.Length; i++)	{
			if( i < m_ShopDBList.Count)	{
				m_BuyItems[i].Set(m_ShopDBList[i], m_Data, OnBuyItem, OnAdvertise);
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
		// Zero or less hides the label; int.MaxValue shows it empty; other values are formatted.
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
}
