/*
 * Lists the shop entries of the category chosen by Shop_ItemTop in a recycled scroll list. Start
 * does nothing; the list is first built when Shop_ItemTop calls ChangeTab, which runs
 * RefreshListUI only while this object is active. On first use that loads the prefab bundle, and
 * RefreshList creates ten pooled items, fills them and loads their thumbnails. RefreshListUI then
 * re-reads the category, keeping the first entry of each group, resets the wrap range and sorts.
 * ChangeCard refills items as they scroll, and tapping an item opens the detail popup with its
 * texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Shop_ItemCenter : UIBase
{
    [SerializeField]
    private UIScrollView m_ScrollView;
    [SerializeField]
    private UIWrapContent m_WrapContent;

    /// <summary>
    /// Ten pooled objects are reused for the whole list. With fewer than six entries, dragging
    /// turns off when the content fits.
    /// </summary>
    private const int m_MinItemCount = 10;
    private const int m_MinMoveCount = 6;

    private const string PrefabName = "ShopListItem_Item";

    private List<ShopItemDB> m_ShopDBs = new List<ShopItemDB>();
    private List<GameObject> m_ItemObjs = new List<GameObject>();

    private GameObject inst;

    void Start()
    {

    }

    private IEnumerator CoLoadListItem()
    {
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", Define.AB_UI_FOLDER, PrefabName));

        yield return RefreshList();
    }

    private IEnumerator RefreshList()
    {
        if (null == m_WrapContent)
            yield break;

        WaitProgress.Instance.Show();
        // Waits one frame after showing the wait indicator before reading shop data.
        yield return true;

        m_ShopDBs.Clear();

        // Shop_ItemTop.GetCurTab returns ShopDBCategory.Item, whichever tab is checked.
        ShopDBCategory group = UIManager.Instance.GetShopItemTop().GetCurTab();

        Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(group);
        // With no dictionary for the category, the list stays cleared and the wait indicator is
        // hidden.
        if (null == mainShopDBs)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }

        foreach (List<ShopItemDB> DBs in mainShopDBs.Values)
        {
            m_ShopDBs.Add(DBs[0]);
        }

        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_ShopDBs.Count - 1;
        m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(ChangeCard);

        // Runs only through CoLoadListItem, which RefreshListUI starts only while the pool is
        // empty.
        MakeListPrefabs();
        InsertInitData();

        SortAndResetPos();
        yield return true;

        if (m_ShopDBs.Count < m_MinMoveCount)
            m_ScrollView.disableDragIfFits = true;
        else
            m_ScrollView.disableDragIfFits = false;

        WaitProgress.Instance.Hide();
    }

    private void MakeListPrefabs()
    {
        GameObject go = ResourceLoader.Instance.Get<GameObject>("Patch", Define.AB_UI_FOLDER + PrefabName);
        if (null != go)
        {
            Transform gridTrans = m_WrapContent.transform;

            for (int i = 0; i < m_MinItemCount; ++i)
            {
                inst = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
                if (null != inst)
                {
                    inst.SetActive(false);
                    inst.name = string.Format("{0}_{1}", inst.name, i);
                    inst.transform.parent = gridTrans;
                    inst.transform.localPosition = Vector3.zero;
                    inst.transform.localRotation = Quaternion.identity;
                    inst.transform.localScale = Vector3.one;
                    m_ItemObjs.Add(inst);

                    // The atlas coroutine is started without waiting, so it may finish after the
                    // item has been filled.
                    StartCoroutine(Util.CoApplyAtlas(inst, this));
                }
            }
        }
    }

    private void SortAndResetPos()
    {
        m_WrapContent.SortAlphabetically();
        // After sorting the children by name, WrapContent lays them out in their wrap positions.
        m_WrapContent.WrapContent();
        m_ScrollView.ResetPosition();
    }

    private void InsertInitData()
    {
        for (int i = 0; i < m_ItemObjs.Count; ++i)
        {
            if (i > m_ShopDBs.Count - 1)
                break;

            ShopListItem_Item listItem = m_ItemObjs[i].GetComponent<ShopListItem_Item>();
            listItem.Set(m_ShopDBs[i], OnDetailPopup);
            m_ItemObjs[i].SetActive(true);

            // The thumbnail is loaded only after the object has been activated.
            listItem.LoadThumbnail();
        }
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
            return;

        ShopListItem_Item listItem = InItemObj.GetComponent<ShopListItem_Item>();
        if (null == listItem)
            return;

        // An out-of-range index clears the item with Set(null, null) instead of leaving old
        // content.
        if (null == m_ShopDBs || 0 > InRealIndex || InRealIndex > m_ShopDBs.Count - 1)
        {
            listItem.Set(null, null);
        }
        else
        {
            listItem.Set(m_ShopDBs[InRealIndex], OnDetailPopup);
            listItem.LoadThumbnail();
        }
    }

    private IEnumerator RefreshListUI(bool InMoveless)
    {
        WaitProgress.Instance.Show();
        if (0 >= m_ItemObjs.Count)
            yield return StartCoroutine(CoLoadListItem());

        // The category is re-read even right after the first load, so the entries always match the
        // current tab.
        yield return true;

        m_ShopDBs.Clear();

        ShopDBCategory group = UIManager.Instance.GetShopItemTop().GetCurTab();

        Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(group);
        if (null == mainShopDBs)
        {
            WaitProgress.Instance.Hide();
            yield break;
        }

        foreach (List<ShopItemDB> DBs in mainShopDBs.Values)
        {
            m_ShopDBs.Add(DBs[0]);
        }

        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_ShopDBs.Count - 1;
        m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(ChangeCard);

        // True keeps the current scroll position through SortBasedMoveless; ChangeTab passes
        // false, which sorts and scrolls back to the start.
        if (InMoveless)
        {
            m_WrapContent.SortBasedMoveless();
        }
        else
        {
            m_WrapContent.SortAlphabetically();
            m_ScrollView.ResetPosition();
        }

        if (m_ShopDBs.Count < m_MinMoveCount)
            m_ScrollView.disableDragIfFits = true;
        else
            m_ScrollView.disableDragIfFits = false;

        WaitProgress.Instance.Hide();
    }

    public void ChangeTab()
    {
        if (!gameObject.activeSelf)
            return;

        StartCoroutine(RefreshListUI(false));
    }

    #region Callback
    public void OnDetailPopup(ShopItemDB shopDB, Texture itemTexture)
    {
        UIManager.Instance.GetShopItem_Detail().Show(shopDB, itemTexture);
    }
    #endregion Callback
}
