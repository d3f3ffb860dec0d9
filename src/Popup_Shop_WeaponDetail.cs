/*
 * Shows the shop details of a weapon: texture, localized texts, stat labels with progress bars and
 * one price slot per shop option. Two position tweens slide between the stats view and the
 * description view. OnDisplayInfo toggles between them, and Hide resets them so the popup reopens
 * on the stats view. Purchases run from OnBuyItem through the confirmation box to CallbackBuyItem,
 * which records the request in m_ReqShopItemDB and sends BuyItem. FixedUpdate keeps the
 * remaining-time label current while active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Shop_WeaponDetail : PopupBase {
	// Texture
	[SerializeField]	UITexture			m_WeaponTexture;
	
	// Labels
	[SerializeField]	UILabel				m_WeaponName;
	[SerializeField]	UILabel				m_ExplainMain;
	/// <summary>
	/// Index i of each array is cast to WeaponStatusUI to pick the stat it shows.
	/// </summary>
	[SerializeField]	UILabel[ ]			m_WeaponStatus;
	[SerializeField]	UIProgressBar[ ]	m_WeaponStatusProgress;

	// Tween Animation
	[SerializeField]	TweenPosition		m_StatusTween;
	[SerializeField]	TweenPosition		m_ExplainTween;
	
	[SerializeField]	UILabel				m_RemainTime;

	// Labels : cost & description
	[SerializeField]	ListItem_Goods_Shop[]	m_BuyItems;

	[SerializeField]	GameObject			m_AlreadyBuyInfi;

	/// <summary>
	/// True while the stats view is showing, so the next OnDisplayInfo plays the tweens forward.
	/// </summary>
	bool					IsDisplayStatus = true;
	
	// Item
	ShopItemDB							m_MainShopDB = null;
	ItemTableData						m_Data = null;
	InvenDB								m_InvenDB = null;
	List<ShopItemDB>					m_ShopDBList;

	/// <summary>
	/// Last purchase entry sent, exposed by GetReqShopItemDB; reset by each complete Show.
	/// </summary>
	ShopItemDB							m_ReqShopItemDB = null;

	void	Awake()
	{
		m_ShopDBList = new List<ShopItemDB>();
	}

	protected override void	OnDestroy()
	{
		m_WeaponTexture = null;

		m_WeaponName = null;
		m_ExplainMain = null;
		Util.DestroyArray<UILabel>( ref m_WeaponStatus );
		Util.DestroyArray<UIProgressBar>( ref m_WeaponStatusProgress );

		m_StatusTween = null;
		m_ExplainTween = null;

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
	
	public void		Show( ShopItemDB shopDB, Texture weaponTexture )
	{
		m_MainShopDB = shopDB;

		m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB( m_MainShopDB.m_ItemCode );
		m_Data = ClassSingleton<ItemManager>.Instance.GetItemData( m_MainShopDB.m_ItemCode );
		// Without item data nothing is filled and Regist is skipped.
		if( null == m_Data )	{
			return;
		}
		
		m_WeaponTexture.mainTexture = weaponTexture;

		// 캐릭터 이름 라벨
		m_WeaponName.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line );
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Desc );

		// Status 표시.
		WeaponPVData			pvData = WeaponPVManager.Instance.GetWeaponPVData( m_Data.m_ItemCode );
		// The label array sets the loop length. A progress bar is set only where one exists at
		// that index, so fewer bars than labels is allowed.
		for( int i=0; i<m_WeaponStatus.Length; i++ )	{
			m_WeaponStatus[i].text = Util.GetWeaponStatus( pvData, (WeaponStatusUI) i );
			if( i < m_WeaponStatusProgress.Length )	{
				m_WeaponStatusProgress[i].value = Util.GetWeaponStatusProgress( pvData, (WeaponStatusUI) i );
			}
		}

		if( null != m_AlreadyBuyInfi )	{
			m_AlreadyBuyInfi.SetActive( false );
		}

		// 가격 표시
		m_ShopDBList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList( m_MainShopDB.m_Category, m_MainShopDB.m_ItemCode );
		if( null == m_BuyItems || 0 >= m_BuyItems.Length )	{
			return;
		}
		
		// Every slot is hidden first so slots from an earlier Show do not linger. The early
		// returns skip the m_ReqShopItemDB reset and Regist.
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
		// Throw-category items always show their price slots, even when owned with the infinity
		// flag. Other permanently owned weapons show the already-bought marker instead.
		if( null == invenDB || ShopDBCategory.Throw == m_MainShopDB.m_Category || false == invenDB.m_bInfinity )	{
			for( int i=0; i<m_BuyItems.Length; i++ )	{
				if( null == m_BuyItems[i] )	{
					continue;
				}

				if( i < m_ShopDBList.Count )	{
					m_BuyItems[i].gameObject.SetActive( true );
					m_BuyItems[i].Set( m_ShopDBList[i], m_Data, OnBuyItem, OnAdvertise );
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
		// Playing forward and then resetting to the beginning returns both panels to their start
		// positions. Disabling the tweens keeps them there, and with IsDisplayStatus set to true
		// the next open starts on the stats view.
		m_StatusTween.PlayForward();
		m_ExplainTween.PlayForward();
		
		m_StatusTween.ResetToBeginning();
		m_ExplainTween.ResetToBeginning();

		m_StatusTween.enabled = false;
		m_ExplainTween.enabled = false;

		IsDisplayStatus = true;
		
		Close();
	}

	public void			OnDisplayInfo()
	{
		// Tweens are disabled by Hide, so they are re-enabled before playing.
		m_StatusTween.enabled = true;
		m_ExplainTween.enabled = true;
		
		if (IsDisplayStatus)
		{
			// Forward moves to the description view and reverse returns to stats; the flag records
			// which view the next call leaves.
			m_StatusTween.PlayForward();
			m_ExplainTween.PlayForward();
			IsDisplayStatus = false;
		}
		else
		{
			m_StatusTween.PlayReverse();
			m_ExplainTween.PlayReverse();
			IsDisplayStatus = true;
		}
	}

	public void			OnClose()
	{
		Hide();
	}

	void				OnBuyItem( ShopItemDB shopDB )
	{
		int		curMoney = ClassSingleton<GameDocument>.Instance.GetMoney( shopDB.m_CostType );
		// When money is short, Coin and Dia are reported as they are and other cost types as Coin.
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
			string msg = string.Format( ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_SHOP_BUY_QUESTION_EQUIP ), ClassSingleton<LanguageManager>.Instance.Get( m_Data.m_Name1Line ) );
			Messagebox.Instance.Show( msg, CallbackBuyItem, shopDB );
		}
	}

	void				OnAdvertise( int shopNo )
	{
		StartCoroutine(ClassSingleton<AdvertisementMgr>.Instance.OnAdvertisement(AdvertisementMgr.ADPlacementID.shopAD, shopNo));
	}

	void				CallbackBuyItem( object inShopDB )
	{
		if( null == inShopDB )	{
			return;
		}

		// Recorded before sending so the server reply can be matched through GetReqShopItemDB. The
		// wait indicator is shown even when there is no proxy.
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
		
		m_WeaponName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
		m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);
		
		if (null == m_ShopDBList)	{
			return;
		}
		
		// Rebinds slots that have an option; visibility is unchanged.
		for (int i = 0; i < m_BuyItems.Length; i++)	{
			if( i < m_ShopDBList.Count )	{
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
		// Zero or less hides the label; int.MaxValue shows it with empty text; other values are
		// formatted.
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
