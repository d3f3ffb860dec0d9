using System.Collections.Generic;

/// <summary>
/// FAILURE and FALSE are other names of FAIL: InAppManager answers FAILURE where callers test FAIL.
/// </summary>
public enum EPLUGIN_RESULT
{
	SUCCESS = 0,
	FAIL = 1,
	FAILURE = FAIL,
	FALSE = FAIL,
}

public delegate void BillingPurchaseResult(string strPurchaseData, string strSignature, string strSKU);
public delegate void BillingErrorResult(string strError);
public delegate void BillingPurchasedList(List<EventResponseFromBillingPlugin.BillInfo> BillList);
public delegate void BillingPurchasedListEnd();
public delegate void BillingItemInfos(string[] datas);

/// <summary>
/// Delegates the billing plugin answers through; scenes assign them in InitPlugin.
/// </summary>
public class EventResponseFromBillingPlugin
{
	public class BillInfo
	{
		public string strPurchaseData;
		public string strSignature;
	}

	public BillingPurchaseResult	delegateBillingPurchaseResult;
	public BillingErrorResult		delegateBillingErrorResult;
	public BillingPurchasedList		delegateBillingPurchasedList;
	public BillingPurchasedListEnd	delegateBillingPurchasedListEnd;
	public BillingItemInfos			delegateBillingItemInfos;
}

/// <summary>
/// Billing entry point for the scenes; the store work is InAppManager's (Unity IAP), this hands
/// on to it.
/// </summary>
public class BillingPlugin : ClassSingleton<BillingPlugin>
{
	public EventResponseFromBillingPlugin callbackEvent = new EventResponseFromBillingPlugin();

	public EPLUGIN_RESULT IsInit()
	{
		return InAppManager.Instance.IsInitialized() ? EPLUGIN_RESULT.SUCCESS : EPLUGIN_RESULT.FALSE;
	}

	public void Initialize()
	{
		InAppManager.Instance.Init();
	}

	public void Destroy()
	{
		Logger.on("[BillingPlugin] Destroy");
	}

	public EPLUGIN_RESULT OnBuy(int nItemIndex, string payload)
	{
		return InAppManager.Instance.OnBuy(nItemIndex, payload);
	}

	/// <summary>
	/// Confirms the purchase the server accepted.
	/// </summary>
	public void OnPurchasedConsume()
	{
		if (InAppManager.Instance.IsInitialized())
			InAppManager.Instance.OnPurchasedConsume();
	}

	/// <summary>
	/// Asks for purchases not yet consumed; only the Apple store restores (InAppManager), elsewhere
	/// nothing is left over, so the list is complete at once.
	/// </summary>
	public EPLUGIN_RESULT OnPurchasedConsumes()
	{
		if (InAppManager.Instance.IsInitialized())
			InAppManager.Instance.OnRestorePurchase();
		return EPLUGIN_RESULT.SUCCESS;
	}
}
