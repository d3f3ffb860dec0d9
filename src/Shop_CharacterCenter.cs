/*
 * Lists character shop items for the season tab chosen in the character shop top bar, in a
 * recycled wrap-content scroll view. Start is empty, so ChangeTab drives loading through
 * RefreshListUI. On first use, RefreshListUI builds the pool via CoLoadListItem, which loads the
 * prefab bundle, builds the list and makes six hidden rows. It then rebuilds the filtered list and
 * resorts. ChangeCard fills each row from the shared m_ShopDBs and passes OnDetailPopup as its
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

public class Shop_CharacterCenter : UIBase {
	[SerializeField]
	private UIScrollView 				m_ScrollView	= null;
	[SerializeField]
	private UIWrapContent				m_WrapContent	= null;
	
	/// <summary>
	/// Sets the pool size; the wrap range is not padded up to it.
	/// </summary>
	private const int 					m_MinItemCount	= 6;
	/// <summary>
	/// Below four entries, dragging is disabled when the content fits.
	/// </summary>
	private const int					m_MinMoveCount	= 4;
	private const string				PrefabName		= "ShopListItem_Character";
	
	private List<ShopItemDB>			m_ShopDBs		= new List<ShopItemDB>();
	private List<GameObject>			m_ItemObjs		= new List<GameObject>();
	private GameObject					inst 			= null;
	
	private void Start() {
	}
	
	private IEnumerator CoLoadListItem () {
		yield return StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/UI/", PrefabName));
		
		// Yielding the nested enumerator lets RefreshList run to the end before this coroutine
		// goes on.
		yield return RefreshList();
	}

	private IEnumerator RefreshList () {
		if(null == m_WrapContent) { yield break; }

		WaitProgress.Instance.Show();
		
		// Waits one frame after showing the wait indicator before collecting data.
		yield return true;
		
		m_ShopDBs.Clear();

		Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(ShopDBCategory.Character);
		// Each listed item's m_Season must equal this current tab value.
		byte season = UIManager.Instance.GetShopCharacterTop().GetCurTab();

		if(null == mainShopDBs) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
        ItemTableData itd = null;

		foreach(List<ShopItemDB> tempShopDBs in mainShopDBs.Values) {
			// Each dictionary value is a group of shop entries. Only its first entry stands for
			// the group, and null or empty groups are logged and skipped.
			if(null == tempShopDBs || 1 > tempShopDBs.Count || null == tempShopDBs[0]) {
				Logger.onError("[Shop_CharacterCenter] RefreshList.tempShopDBs is invalid." + ((null == tempShopDBs) ? "null" : tempShopDBs.ToString() + "." + tempShopDBs.Count));
				continue;
			}

            itd = ClassSingleton<ItemManager>.Instance.GetItemData(tempShopDBs[0].m_ItemCode);
            // Items with no table data, a zero m_PairItemCode or a different season are left out.
            if (itd == null || itd.m_PairItemCode == 0 || season != itd.m_Season)
                continue;

            m_ShopDBs.Add(tempShopDBs[0]);
        }
		
		m_WrapContent.minIndex = 0;
		// There is no floor here: an empty list gives maxIndex -1.
		m_WrapContent.maxIndex = (m_ShopDBs.Count-1);
		
		m_WrapContent.onInitializeItem = ChangeCard;
		
		yield return StartCoroutine(CoMakeListPrefabs());

		SortAndResetPos();
		
		yield return true;
			
		if(m_ShopDBs.Count < m_MinMoveCount) {
			m_ScrollView.disableDragIfFits = true;
		} else {
			m_ScrollView.disableDragIfFits = false;
		}
		
		WaitProgress.Instance.Hide();
	}

	private IEnumerator CoMakeListPrefabs () {
		GameObject 					go 				= ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/" + PrefabName);
		
		if(null != go) {
			// The atlas is applied once to the source prefab and awaited before any clone is made.
			yield return StartCoroutine(Util.CoApplyAtlas(go, this));
			
			Transform				gridTrans		= m_WrapContent.transform;

			for(int i = 0; i < m_MinItemCount; i++) {
				inst = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
				
				if(null != inst) {
					inst.SetActive(false);
					
					inst.name = string.Format("{0}_{1}", inst.name, i);
					
					inst.transform.parent 			= gridTrans;
					inst.transform.localPosition 	= Vector3.zero;
					inst.transform.localRotation 	= Quaternion.identity;
					inst.transform.localScale 		= Vector3.one;
					
					// RefreshListUI checks m_ItemObjs to build the pool only once.
					m_ItemObjs.Add(inst);
				}
			}
		}
	}
	
	private void SortAndResetPos () {
		m_WrapContent.SortAlphabetically();
		m_WrapContent.WrapContent();
		m_ScrollView.ResetPosition();
	}
	
	// Categories에 대한 카드팩 변경
	private void ChangeCard ( GameObject InItemObj, int InWrapIndex, int InRealIndex) {
		if(null == InItemObj) { return; }
		
		// Rows are activated even when out of range; those get Set(null, null) and stay visible.
		InItemObj.SetActive(true);
		
		ShopListItem_Character		tempItem	= InItemObj.GetComponent<ShopListItem_Character>();
		
		if(null == tempItem) { return; }

		// Example: with 4 items, real indices 4 and 5 of the six rows get null data.
		if(0 > InRealIndex || InRealIndex > m_ShopDBs.Count-1) { 
			tempItem.Set(null, null);
		} else {
			tempItem.Set(m_ShopDBs[InRealIndex], OnDetailPopup);
		}
	}

	private IEnumerator RefreshListUI ( bool InMoveless = false ) {
		if(null == m_WrapContent) { yield break; }
		
		WaitProgress.Instance.Show();
		
		// The first call builds the pool through CoLoadListItem, which also runs RefreshList; the
		// list is then rebuilt again below.
		if(0 >= m_ItemObjs.Count) {
			yield return StartCoroutine(CoLoadListItem());
		}
		
		yield return true;
		
		m_ShopDBs.Clear();

		Dictionary<int, List<ShopItemDB>> mainShopDBs = ClassSingleton<ItemManager>.Instance.GetShopItemDBLists(ShopDBCategory.Character);
		byte season = UIManager.Instance.GetShopCharacterTop().GetCurTab();

		if(null == mainShopDBs) {
			WaitProgress.Instance.Hide();
			yield break;
		}
		
        ItemTableData itd = null;

        foreach (List<ShopItemDB> tempShopDBs in mainShopDBs.Values) {
			if(null == tempShopDBs || 1 > tempShopDBs.Count || null == tempShopDBs[0]) {
				Logger.onError("[Shop_CharacterCenter] RefreshListUI.tempShopDBs is invalid." + ((null == tempShopDBs) ? "null" : tempShopDBs.ToString() + "." + tempShopDBs.Count));
				continue;
			}

            itd = ClassSingleton<ItemManager>.Instance.GetItemData(tempShopDBs[0].m_ItemCode);
            if (itd == null || itd.m_PairItemCode == 0 || season != itd.m_Season)
                continue;

            m_ShopDBs.Add(tempShopDBs[0]);
        }

        m_WrapContent.minIndex = 0;
		m_WrapContent.maxIndex = (m_ShopDBs.Count-1);
		
		m_WrapContent.onInitializeItem = ChangeCard;
		
		// InMoveless selects SortBasedMoveless and skips ResetPosition; ChangeTab always passes
		// false.
		if(InMoveless) {
			m_WrapContent.SortBasedMoveless();
		} else {
			m_WrapContent.SortAlphabetically();
			m_ScrollView.ResetPosition();
		}

		if(m_ShopDBs.Count < m_MinMoveCount) {
			m_ScrollView.disableDragIfFits = true;
		} else {
			m_ScrollView.disableDragIfFits = false;
		}
		
		WaitProgress.Instance.Hide();
	}
	
	public void ChangeTab () {
		if(false == gameObject.activeSelf) { return; }
		
		StartCoroutine(RefreshListUI());
	}
	
	public void OnDetailPopup (ShopItemDB shopDB, UIAtlas atlas) {
		UIManager.Instance.GetShopCharacter_Detail().Show(shopDB, atlas);
	}
}
