/*
 * Lists Weapon and Throw shop entries whose item group matches the sub-tab chosen in the weapon
 * tab bar, in a recycled scroll list. ChangeTab activates this object and runs
 * RefreshListUI(false), which scrolls back to the start; RefreshLabel runs it with true, which
 * keeps the scroll position. On first use, RefreshListUI starts CoLoadListItem. That waits until
 * this component is active and enabled, loads the prefab bundle and runs RefreshList, which builds
 * ten pooled items and fills them. Both list builders collect entries through CoAddShopDB, weapons
 * first and then throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Shop_WeaponCenter : UIBase
{
    [SerializeField]
    private UIScrollView m_ScrollView;
    [SerializeField]
    private UIWrapContent m_WrapContent;

    /// <summary>
    /// Ten pooled objects are reused. With fewer than six entries, dragging turns off when the
    /// content fits.
    /// </summary>
    private const int m_MinItemCount = 10;
    private const int m_MinMoveCount = 6;

    private const string PrefabName = "ShopListItem_Weapon";

    private List<ShopItemDB> m_ShopDBs = new List<ShopItemDB>();
    private List<GameObject> m_ItemObjs = new List<GameObject>();

    private GameObject inst;

    void Start()
    {
       
    }

    private IEnumerator CoLoadListItem()
    {
        int waitedFrames = 0;
        // Waits one frame at a time until this component is active and enabled, counting the
        // frames for the log line below.
        while (!isActiveAndEnabled)
        {
            waitedFrames++;
            yield return null;
        }
        Logger.on("a:" + waitedFrames.ToString());
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", Define.AB_UI_FOLDER, PrefabName));

        yield return RefreshList();
    }

    private IEnumerator RefreshList()
    {
        if (null == m_WrapContent)
            yield break;

        WaitProgress.Instance.Show();
        yield return true;

        m_ShopDBs.Clear();

        // This sub-tab byte is compared with each item's m_Group1 in CoAddShopDB.
        byte subTab = UIManager.Instance.GetShopWeaponTop().GetCurTabByGroupOne();

        // Weapons are added before throws, so all matching weapons come first in the list.
        yield return StartCoroutine(CoAddShopDB(ShopDBCategory.Weapon, subTab));
        yield return StartCoroutine(CoAddShopDB(ShopDBCategory.Throw, subTab));

        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_ShopDBs.Count - 1;
        m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(ChangeCard);

        // The pool is created only while it is empty; later runs reuse the same objects.
        if (null != m_ItemObjs && 0 >= m_ItemObjs.Count)
            yield return StartCoroutine(CoMakeListPrefabs());

        // Runs even when the pool already existed, so the first slots are refilled with the new
        // entries.
        InsertInitData();

        SortAndResetPos();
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
        if (null == go)
        {
            Logger.onError("[Shop_WeaponCenter] ShopListItem_Weapon.go.null");
            yield break;
        }

        // The atlas is applied to the prefab before it is copied, so every instance is created
        // with it.
        yield return StartCoroutine(Util.CoApplyAtlas(go, this));

        Transform gridTrans = m_WrapContent.transform;

        for ( int i = 0; i < m_MinItemCount; ++i )
        {
            inst = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
            // A failed copy is logged and skipped, so the pool can end up with fewer than ten
            // objects.
            if (null == inst)
            {
                Logger.onError("[Shop_WeaponCenter] ShopListItem_Weapon.inst.null");
                continue;
            }

            inst.SetActive(false);
            inst.name = string.Format("{0}_{1}", inst.name, i);
            inst.transform.parent = gridTrans;
            inst.transform.localPosition = Vector3.zero;
            inst.transform.localRotation = Quaternion.identity;
            inst.transform.localScale = Vector3.one;
            m_ItemObjs.Add(inst);
        }
    }

    private void SortAndResetPos()
    {
        m_WrapContent.SortAlphabetically();
        m_ScrollView.ResetPosition();
    }

    private void InsertInitData()
    {
        if (null == m_ItemObjs || 0 >= m_ItemObjs.Count)
            return;

        for (int i = 0; i < m_ItemObjs.Count; ++i)
        {
            // Only the first min(pool, entries) objects are filled and activated; the rest stay
            // inactive.
            if (i > m_ShopDBs.Count - 1)
                break;

            ShopListItem_Weapon listItem = m_ItemObjs[i].GetComponent<ShopListItem_Weapon>();
            listItem.Set(m_ShopDBs[i], OnDetailPopup);
            m_ItemObjs[i].SetActive(true);

            listItem.LoadThumbnail();
        }
    }

    private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
    {
        if (null == InItemObj)
            return;

        ShopListItem_Weapon listItem = InItemObj.GetComponent<ShopListItem_Weapon>();
        if (null == listItem)
            return;

        // An out-of-range index clears the item with Set(null, null).
        if (null == m_ShopDBs || 0 > InRealIndex || InRealIndex > m_ShopDBs.Count - 1)
        {
            listItem.Set(null, null);
        }
        else
        {
            // Pooled objects start inactive, and InsertInitData activates only as many as there
            // are entries, so an item is activated here before it is filled.
            listItem.gameObject.SetActive(true);
            listItem.Set(m_ShopDBs[InRealIndex], OnDetailPopup);
            listItem.LoadThumbnail();
        }
    }

    public override void RefreshLabel()
    {
        StartCoroutine(RefreshListUI(true));
    }

    private IEnumerator RefreshListUI(bool InMoveless)
    {
        if (null == m_WrapContent)
            yield break;

        WaitProgress.Instance.Show();
        // A first-time load also runs RefreshList; the entries are still re-read below for the
        // current sub-tab.
        if (0 >= m_ItemObjs.Count)
            yield return StartCoroutine(CoLoadListItem());

        yield return true;

        m_ShopDBs.Clear();

        byte subTab = UIManager.Instance.GetShopWeaponTop().GetCurTabByGroupOne();

        yield return StartCoroutine(CoAddShopDB(ShopDBCategory.Weapon, subTab));
        yield return StartCoroutine(CoAddShopDB(ShopDBCategory.Throw, subTab));

        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_ShopDBs.Count - 1;
        m_WrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(ChangeCard);

        // True keeps the scroll position through SortBasedMoveless; false sorts by name and
        // scrolls back to the start.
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

    private IEnumerator CoAddShopDB(ShopDBCategory InCategory, byte InSubTab)
    {
        Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(InCategory);
        // A missing category hides the wait indicator and adds nothing; the caller still goes on
        // with the next category.
        if ( null == mainShopDBs )
        {
            WaitProgress.Instance.Hide();
            yield break;
        }

        ItemTableData itemData = null;
        foreach (int ItemIdx in mainShopDBs.Keys)
        {
            // Groups with an empty list or a null first entry are skipped; only the first entry of
            // each group is considered.
            if (0 >= mainShopDBs[ItemIdx].Count || null == mainShopDBs[ItemIdx][0])
                continue;

            itemData = ClassSingleton<ItemManager>.Instance.GetItemData(mainShopDBs[ItemIdx][0].m_ItemCode);
            if (null == itemData)
                continue;

            // With sub-tab 2, an item whose m_Group1 is 2 is added and one with 3 is skipped.
            if (InSubTab != itemData.m_Group1)
                continue;

            m_ShopDBs.Add(mainShopDBs[ItemIdx][0]);
        }
    }

    public void ChangeTab()
    {
        // Activates the panel first so the coroutine can start on an active object.
        gameObject.SetActive(true);

        StartCoroutine(RefreshListUI(false));
    }

    #region Callback
    public void OnDetailPopup(ShopItemDB shopDB, Texture weaponTexture)
    {
        // Opens the weapon detail popup with the tapped entry and its thumbnail texture.
        UIManager.Instance.GetShopWeapon_Detail().Show(shopDB, weaponTexture);
    }
    #endregion Callback
}
