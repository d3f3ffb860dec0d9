/*
 * Lists diamond products in a recycled scroll list. Start loads the list-item prefab from the
 * "Patch" bundle and builds the list. ChangeTab and RefreshLabel only re-sort and scroll back to
 * the start, loading first if no item object exists yet. RefreshList takes the first shop entry of
 * each Dia group, sets the wrap range and ChangeCard as the per-item callback, creates up to six
 * pooled items on the first run and fills them. A purchase goes from OnBuyDia's confirm box to
 * CallbackBuyDia, which records the entry and sends CreateItemTID.
 */
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;
using System.Collections;
using System.Collections.Generic;
using System;

public class Shop_DiaCenter : UIBase 
{
    [SerializeField]
    private UIScrollView m_ScrollView;
    [SerializeField]
    private UIWrapContent m_WrapContent;

    /// <summary>
    /// Six pooled item objects are reused for the whole list. With fewer than four entries,
    /// dragging turns off when the content fits.
    /// </summary>
    private const int m_MinItemCount = 6;
    private const int m_MinMoveCount = 4;

    private const string PrefabName = "ShopListItem_Dia";

    private List<ShopItemDB> m_ShopDBs = new List<ShopItemDB>();
    private List<GameObject> m_ItemObjs = new List<GameObject>();

    private GameObject inst;

    void Start()
    {
        StartCoroutine(CoLoadListItem());
    }

    public void ChangeTab()
    {
        if (!gameObject.activeSelf)
            return;

        StartCoroutine(RefreshUI(false));
    }

    public override void RefreshLabel()
    {
        StartCoroutine(RefreshUI(false));
    }

    private IEnumerator RefreshUI(bool InMoveless)
    {
        // The shop data is reloaded only while the pool is empty; later calls just re-sort the
        // existing items and reset the scroll position.
        if (0 >= m_ItemObjs.Count)
            yield return StartCoroutine(CoLoadListItem());

        SortAndResetPos();
    }

    private IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", Define.AB_UI_FOLDER, PrefabName));

        yield return RefreshList();
    }

    private IEnumerator RefreshList()
    {
        WaitProgress.Instance.Show();

        if (null == m_WrapContent)
            yield break;

        m_ShopDBs.Clear();

        Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(ShopDBCategory.Dia);

        foreach (List<ShopItemDB> DBs in mainShopDBs.Values)
        {
            // Only the first entry of each group is listed: groups {101:[a,b], 102:[c]} give [a,
            // c], in the dictionary's enumeration order.
            m_ShopDBs.Add(DBs[0]);
        }

        m_WrapContent.minIndex = 0;
        // An empty list gives a maxIndex of -1.
        m_WrapContent.maxIndex = m_ShopDBs.Count - 1;
        m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(ChangeCard);

        // The pool is built and filled only once. Later refreshes reuse the same objects, and
        // ChangeCard refills them as they scroll.
        if ( 0 >= m_ItemObjs.Count )
        {
            yield return StartCoroutine(CoMakeListPrefabs());

            InsertInitData();
        }


        SortAndResetPos();
        // Yielding a plain object waits one frame before the drag setting is applied.
        yield return true;

        if (m_ShopDBs.Count < m_MinMoveCount)
            m_ScrollView.disableDragIfFits = true;
        else
            m_ScrollView.disableDragIfFits = false;

        WaitProgress.Instance.Hide();
    }


    private IEnumerator CoMakeListPrefabs()
    {
        GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", Define.AB_UI_FOLDER + PrefabName);
        if (null != go)
        {
            // The atlas is applied to the prefab before it is copied, so every instance is created
            // with it.
            yield return StartCoroutine(Util.CoApplyAtlas(go, this));

            Transform gridTrans = m_WrapContent.transform;

            for (int i = 0; i < m_MinItemCount; ++i)
            {
                // This guard caps the pool at six even if the method runs again.
                if ( m_MinItemCount <= m_ItemObjs.Count )
                    break;

                inst = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
                if (null != inst)
                {
                    inst.SetActive(false);
                    // The index suffix gives names like "..._0" to "..._5". These are single
                    // digits, so SortAlphabetically keeps the creation order.
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = gridTrans;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;
                    m_ItemObjs.Add(inst);
                }
            }
        }
    }

    private void SortAndResetPos()
    {
        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();
    }

    private void InsertInitData()
    {
        for ( int i = 0; i < m_ItemObjs.Count; ++i)
        {
            // Only the first min(pool, entries) objects are filled and activated: with three
            // entries, objects 3 to 5 stay inactive.
            if (i > m_ShopDBs.Count - 1)
                break;

            m_ItemObjs[i].GetComponent<ShopListItem_Dia>().Set(m_ShopDBs[i], OnBuyDia);
            m_ItemObjs[i].SetActive(true);
        }
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        // An out-of-range index leaves the item showing what it had before.
        if (0 > InRealIndex || InRealIndex > m_ShopDBs.Count - 1)
            return;

        InItemObj.GetComponent<ShopListItem_Dia>().Set(m_ShopDBs[InRealIndex], OnBuyDia);
    }

    public void OnBuyDia(ShopItemDB shopDB)
    {
        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(shopDB.m_ItemCode);
        if (null == itemData)
            return;

        string msg = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_BUY_QUESTION), ClassSingleton<LanguageManager>.Instance.Get(itemData.m_Name1Line));
        // The entry is passed to the message box and comes back to CallbackBuyDia as an object.
        Messagebox.Instance.Show(msg, CallbackBuyDia, shopDB);
    }

    public void CallbackBuyDia(object inShopDB)
    {
        ShopItemDB InShopDB = (ShopItemDB)inShopDB;

        WaitProgress.Instance.Show();
        // The chosen entry is stored in GameDocument before the CreateItemTID request is sent with
        // its shop number.
        ClassSingleton<GameDocument>.Instance.SetSaveCashDB(InShopDB);
        NetworkClient.Instance.GetProxy().CreateItemTID(HostID.HostID_Server, RmiContext.SecureReliableSend, InShopDB.m_ShopNo);
    }
}
