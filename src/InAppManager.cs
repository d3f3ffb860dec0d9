/*
 * Wraps Unity IAP as a singleton store listener. Init fills a fixed table from item indices to
 * product IDs, registers each ID as a consumable under the store name chosen from GlobalValue's
 * market type, and starts UnityPurchasing; the OnInitialized callback then stores the controller
 * that IsInitialized checks. OnBuy looks up a product and starts a purchase. ProcessPurchase takes
 * a quoted segment of the receipt and sends it to the server through the network proxy, either as
 * a restore that completes at once or as a buy that stays pending until OnPurchasedConsume
 * confirms the product held in m_BuyProduct. m_IsRestoring, set while App Store transactions are
 * restored, decides which of these paths is taken.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Nettention.Proud;
using UnityEngine.Purchasing;

public class InAppManager : ClassSingleton <InAppManager>
        , IStoreListener
{
    public InAppManager( )
    {
    }

    protected override void Awake( )
    {
    }

    /// <summary>
    /// Clears the held purchase and passes the product table to Util.DestroyDictionary. The static
    /// controller and extension provider stay set, so IsInitialized can still report true
    /// afterwards.
    /// </summary>
    protected override void OnDestroy( )
    {
        m_BuyProduct = null;

        Util.DestroyDictionary<int, string>( ref m_ProductIDs );
    }

	/// <summary>
	/// Returns early only after OnInitialized has stored the controller; until then, every call
	/// rebuilds the table and starts UnityPurchasing initialization again.
	/// </summary>
	public void Init()
	{
        Logger.on("[InAppManager] Init");
        if (IsInitialized())
			return;

        // Keys are the item indices used by OnBuy and GetProduct, and values are the store product
        // IDs.
        m_ProductIDs = new Dictionary<int, string>();
        m_ProductIDs.Add( 28, "sftf_cash_001" );     //루비100웬
        m_ProductIDs.Add( 43, "sftf_cash_002" );      //루비240원
        m_ProductIDs.Add( 44, "sftf_cash_003" );     //루비320원
        m_ProductIDs.Add( 46, "sftf_cash_004" );       //루비540원
        m_ProductIDs.Add( 47, "sftf_cash_005" );    //루비1,000원
        m_ProductIDs.Add( 48, "sftf_cash_006" );    //루비2,000원
        m_ProductIDs.Add( 45, "sftf_nick_001" );   //닉네임변경

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        var enumerator = m_ProductIDs.Values.GetEnumerator();
        string strProductID = string.Empty;
        string strPlatform = string.Empty;
        // Chooses the store name each ID is registered under; any market other than the App Store
        // and Facebook Game Room falls to Google Play.
        switch (GlobalValue.Instance.GetMarketType() )
        {
            case ShareType.E_MARKET_TYPE.E_APP_STORE:
                strPlatform = AppleAppStore.Name;
                break;
            case ShareType.E_MARKET_TYPE.E_FACE_BOOK_GAME_ROOM:
                strPlatform = FacebookStore.Name;
                break;
            default:
                strPlatform = GooglePlay.Name;
                break;
        }

        // Advances the value enumerator once per entry, so each of the seven IDs is registered as
        // a consumable whose store-specific ID equals its generic ID.
        for ( int nIndex = 0; nIndex < m_ProductIDs.Values.Count; ++nIndex)
        {
            enumerator.MoveNext( );
            strProductID = enumerator.Current;
            builder.AddProduct (strProductID, ProductType.Consumable, new IDs() { { strProductID, strPlatform } });
        }

        Logger.on("[InAppManager] Initialize");
        UnityPurchasing.Initialize(this, builder);
	}

    #region IStoreListener
    /// <summary>
    /// Stores the controller and extensions, which makes IsInitialized true. Only on the App Store
    /// does it then restore earlier transactions, with m_IsRestoring set so that ProcessPurchase
    /// sends them as restores. On success it notifies the billing plugin; on failure it calls the
    /// scene's OnApplicationQuit.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Store = controller;
        m_ExtentionProvider = extensions;
        Logger.on("[InAppManager] OnInitialized");

        if ( GlobalValue.Instance.GetMarketType()  !=  ShareType.E_MARKET_TYPE.E_APP_STORE)
        {
            return;
        }
                    
        var apple = m_ExtentionProvider.GetExtension<IAppleExtensions>();
        Logger.on("[InAppManager] OnInitialized apple.RestoreTransactions");

        m_IsRestoring = true;
        apple.RestoreTransactions((bool result) => {
            Logger.on("[InAppManager] OnInitialized apple.RestoreTransactions result" + result.ToString());
            m_IsRestoring = false;
            if(result == true ) BillingPlugin.Instance.callbackEvent.delegateBillingPurchasedListEnd();
            else GameDocument.Instance.GetScene().OnApplicationQuit( );
        }); 
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Logger.on(string.Format("[InAppManager]OnInitializeFailed : {0}",error.ToString()));
    }
    #endregion

    #region IsInitialized
    public bool IsInitialized()
    {
        return m_Store !=null  && null!=m_ExtentionProvider;
    }
	#endregion

    #region OnBuy
	/// <summary>
	/// Returns FAILURE when the index is not in the table or the store reports the product
	/// unavailable. SUCCESS only means the purchase was started; the outcome arrives later through
	/// ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public EPLUGIN_RESULT OnBuy(int nItemIndex, string payload)
	{
        Logger.on("[InAppManager] OnBuy : " + nItemIndex.ToString() + ", : " + payload );
		var product = GetProduct (nItemIndex);

		if (product != null && product.availableToPurchase) 
		{
            Logger.on("[InAppManager] InitiatePurchase");
            m_Store.InitiatePurchase(product);
			return EPLUGIN_RESULT.SUCCESS;
		}
		return EPLUGIN_RESULT.FAILURE;
	}
	#endregion

    #region OnPurchaseFailed
    /// <summary>
    /// Hides the wait indicator on every failure. A user cancellation shows a message, and a
    /// duplicate transaction is ignored silently. Any other reason shows an error with the reason
    /// name, with the scene's OnDisconnect passed as the message box callback.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Logger.on("[InAppManager] OnPurchaseFailed" );
        WaitProgress.Instance.Hide();

        switch (p)
        {
            case PurchaseFailureReason.UserCancelled:
                Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_CASH_CANCLE), null);
                break;
            case PurchaseFailureReason.DuplicateTransaction:
                break;
            default:
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_CASH_ERROR),p.ToString()),
                    GameDocument.Instance.GetScene().OnDisconnect );
                break;
        }
    }
    #endregion

    #region ProcessPurchase
	/// <summary>
	/// A missing argument, product or receipt returns Pending and sends nothing to the server.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Logger.on("[InAppManager] ProcessPurchase");

		if (args == null) 
		{
            Logger.on("[InAppManager] null == args");
            return PurchaseProcessingResult.Pending;
		}

        if(args.purchasedProduct == null || !args.purchasedProduct.hasReceipt  )
        {
            Logger.on("[InAppManager] ProcessPurchase2 : null" );
            return PurchaseProcessingResult.Pending;
        }
        m_BuyProduct = args.purchasedProduct;
        // Splitting on double quotes and taking the second-to-last piece yields the last quoted
        // value when the receipt ends in one: {"a":"X"} splits into five pieces, and index 3 gives
        // X. Fewer than two pieces means there were no quotes, so the purchase stays Pending.
        string[] strArray = m_BuyProduct.receipt.Split(new char[] { '"' });
        if ( 2 > strArray.Length)
        {
            Logger.on("[InAppManager] receiptData : null");
            return PurchaseProcessingResult.Pending;
        }

		string receiptData = strArray [strArray.Length - 2];

		ShareType.S_BILL_INFO sbillinfo;
		sbillinfo = new ShareType.S_BILL_INFO ();
		sbillinfo.strData = string.Empty;
		sbillinfo.strEncodeData = receiptData;

        Logger.on("[Billing] callbackPurchasedList3");
        
		WaitProgress.Instance.Show ();

        // A restore finishes here: the receipt goes to the server as a one-element RestoreItem
        // list, and Complete is returned at once. A buy instead keeps m_BuyProduct and stays
        // Pending until OnPurchasedConsume confirms it, so a second purchase processed before then
        // replaces the held product.
        if (m_IsRestoring)
        {
            Logger.on("[Billing] ProcessPurchase Restoring");
            FastArray<ShareType.S_BILL_INFO> restorebill = new FastArray<ShareType.S_BILL_INFO>();
            restorebill.Add(sbillinfo);
            WaitProgress.Instance.Show();
            NetworkClient.Instance.GetProxy().RestoreItem(HostID.HostID_Server, RmiContext.SecureReliableSend, restorebill);
            m_BuyProduct = null;
            return PurchaseProcessingResult.Complete;
        }
        else
        {
            Logger.on("[Billing] ProcessPurchase Buying");
            WaitProgress.Instance.Show();
            NetworkClient.Instance.GetProxy().BuyCashItem(HostID.HostID_Server, RmiContext.SecureReliableSend, sbillinfo);
        }

        return PurchaseProcessingResult.Pending;
    }
	#endregion

    #region Interface IStoreListener
    /// <summary>
    /// Confirms the product held since ProcessPurchase, which finishes the pending transaction in
    /// Unity IAP, and then drops it.
    /// </summary>
    public void OnPurchasedConsume()
    {
        Logger.on("[InAppManager] OnPurchasedConsume");
        m_Store.ConfirmPendingPurchase(m_BuyProduct);
        m_BuyProduct = null;
    }
    /// <summary>
    /// Acts only on the App Store: m_IsRestoring is set while RestoreTransactions runs, and
    /// CallbackPurchase clears it when the store reports the result.
    /// </summary>
    public void OnRestorePurchase()
    {
        Logger.on("[InAppManager] OnRestorePurchase");
        if(GlobalValue.Instance.GetMarketType()!= ShareType.E_MARKET_TYPE.E_APP_STORE)
        {
            return;
        }
        m_IsRestoring = true;
        var apple = m_ExtentionProvider.GetExtension<IAppleExtensions>();
        Logger.on("[InAppManager] RestoreTransactions");
        apple.RestoreTransactions(CallbackPurchase); 
    }
    
    public void CallbackPurchase(bool bSucceed)
    {
        m_IsRestoring = false;
        Logger.on(string.Format("[InAppManager]CallbackPurchase : {0}",bSucceed));
    }
    #endregion

    #region Product
    /// <summary>
    /// Calls Init when the store is not ready and returns null for indices missing from the table.
    /// Otherwise it asks the store's product collection for the mapped ID.
    /// </summary>
    public Product GetProduct(int itemIndex)
    {
        if ( !IsInitialized() )  
            Init();
        
        if (!m_ProductIDs.ContainsKey(itemIndex))
            return null;
        
        string productID = m_ProductIDs[itemIndex];
        Product product = m_Store.products.WithID(productID);
        
        return product;
    }
    #endregion
    
    /// <summary>
    /// Static, so the controller and provider outlive any one instance; IsInitialized requires both
    /// to be set.
    /// </summary>
    static private IStoreController				m_Store;
    static private IExtensionProvider			m_ExtentionProvider;

	private Dictionary<int, string>				m_ProductIDs;

	private Product								m_BuyProduct;

    private bool                                m_IsRestoring;
}
