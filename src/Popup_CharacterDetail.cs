/*
 * Shows one character item's details and switches the bottom section between buy, sale, inventory
 * and other modes. Show resolves the item data and inventory record from ItemManager, picks the
 * mode and fills the labels. Item-change events then recompute the mode from the current inventory
 * through RefreshUI. RefreshBottomUI turns the mode into visible UI, and the first inventory
 * display loads a six-slot wrap list. Buying, activating and deleting items send requests to the
 * server and show a wait indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Popup_CharacterDetail
/// - 캐릭터 정보 팝업 컨트롤 (ListItem_Character를 널 일력받아 초기화 필요)
/// </summary>
public class Popup_CharacterDetail : PopupBase
{
  [SerializeField] private UISprite m_CharacterSprite;
  [SerializeField] private UILabel m_CharacterName;
  [SerializeField] private UILabel m_ExplainMain;

  [SerializeField]
  private GameObject[] m_ModeObjs;
  [SerializeField] private UILabel m_RemainTime;
  [SerializeField] private GameObject m_DeleteBtnObj;
  [SerializeField] private ListItem_Goods_Buy[] m_BuyItems;
  [SerializeField] private ListItem_Goods_Buy[] m_SaleItems;

  // 인벤토리 관련
  [SerializeField] private UIScrollView m_ScrollView;
  [SerializeField] private UIWrapContent m_WrapContent;

  private ItemTableData m_Data;
  private InvenDB m_InvenDB;
  private DetailPopupType m_Type;
  private bool m_IsInit = false;

  /// <summary>
  /// Six slots are cloned for the wrap list, and the wrap index range always covers at least these
  /// six.
  /// </summary>
  private const int m_MinItemCount = 6;
  /// <summary>
  /// With fewer than four periods owned, dragging is disabled whenever the list fits.
  /// </summary>
  private const int m_MinMoveCount = 4;
  private List<PeriodItemDB> m_InvenList = new List<PeriodItemDB>();


  /// <summary>
  /// All three item events share one handler, and the listeners are removed again in OnDestroy.
  /// </summary>
  void Awake()
  {
    ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_ACTIVE_ITEM, this.OnRefreshUI);
    ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REFRESH_PERIOD_ITEM, this.OnRefreshUI);
    ClassSingleton<EventController>.Instance.AddEventListener(EEventType.REMOVE_PERIOD_ITEM, this.OnRefreshUI);
  }

  protected override void OnDestroy()
  {
    ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_ACTIVE_ITEM, this.OnRefreshUI);
    ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REFRESH_PERIOD_ITEM, this.OnRefreshUI);
    ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.REMOVE_PERIOD_ITEM, this.OnRefreshUI);

    m_CharacterSprite = null;
    m_CharacterName = null;
    m_ExplainMain = null;

    Util.DestroyArray(ref m_ModeObjs);
    m_RemainTime = null;
    m_DeleteBtnObj = null;
    Util.DestroyArray(ref m_BuyItems);
    Util.DestroyArray(ref m_SaleItems);

    m_ScrollView = null;
    m_WrapContent = null;

    m_Data = null;
    m_InvenDB = null;

    Util.DestroyList(ref m_InvenList);

    base.OnDestroy();
  }

  /// <summary>
  /// Ticks the remaining-time label while the popup is active.
  /// </summary>
  void FixedUpdate()
  {
    if (false == gameObject.activeSelf) {
      return;
    }

    this.RefreshRemainTime();
  }

  /// <summary>
  /// 캐릭터 디테일 팝업호출
  /// </summary>
  /// <param name="type">팝업유형</param>
  /// <param name="charData">캐릭터 칸 프리펩파일</param>
  public void Show(DetailPopupType type, ListItem_Character charData)
  {
    foreach (GameObject modeObj in m_ModeObjs) {
      modeObj.SetActive(false);
    }

    // All mode panels have already been hidden by this point, so a null item or missing item data
    // leaves the popup with no panel and unregistered.
    if (null == charData) {
      return;
    }

    m_Data = ClassSingleton<ItemManager>.Instance.GetItemData(charData.GetUniqueIndex());

    if (m_Data == null) {
      return;
    }

    // A null inventory record means the character is not owned, which hides the timer and enables
    // the delete button.
    m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);

    // 무제한 아이템이 넘어왔다면 강제로 설정
    if (true == m_Data.m_IsInfinity) {
      m_Type = DetailPopupType.InfiItemMode;
    } else {
      m_Type = type;
    }

    // 캐릭터 이미지
    m_CharacterSprite.atlas = charData.m_SpriteMain.atlas;
    m_CharacterSprite.spriteName = charData.m_SpriteMain.spriteName;

    // 캐릭터이름
    m_CharacterName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);

    // 캐릭터 설명
    m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

    // 사용가능시간
    RefreshRemainTime();

    this.RefreshBottomUI();

    Regist(false, false);
  }

  protected override void Open()
  {
    base.Open();
  }

  /// <summary>
  /// UI 갱신
  /// </summary>
  private void RefreshUI()
  {
    foreach (GameObject modeObj in m_ModeObjs) {
      modeObj.SetActive(false);
    }

    // The record is fetched again because it may have changed after a purchase, activation or
    // removal.
    m_InvenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_Data.m_ItemCode);
    int periodCount = (null == m_InvenDB) ? 0 : m_InvenDB.m_PeriodCount;

    // 팝업 유형확인
    if (0 == periodCount) {
      if (null == m_InvenDB || m_InvenDB.m_bExtend) {
        m_Type = DetailPopupType.BuyMode;
      } else {
        m_Type = DetailPopupType.NotExtendMode;
      }
    }
    else {
      m_Type = DetailPopupType.InvenMode;
    }

    // Unlimited items override the mode computed above, the same way Show does.
    if (true == m_Data.m_IsInfinity) {
      m_Type = DetailPopupType.InfiItemMode;
    }

    this.RefreshBottomUI();
  }

  /// <summary>
  /// 텍스트 갱신
  /// </summary>
  public override void RefreshLabel()
  {
    if (m_Data == null) {
      return;
    }

    m_CharacterName.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line);
    m_ExplainMain.text = ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Desc);

    this.RefreshBottomUI();
  }

  /// <summary>
  /// 남은 시간 갱신
  /// </summary>
  private void RefreshRemainTime()
  {
    // Skipped when the item is not owned or its mode hides the timer.
    if (m_InvenDB == null || false == m_RemainTime.gameObject.activeSelf ) {
      return;
    }

    int remainTime = m_InvenDB.GetRemainTime();

    // 무제한인 경우 숨김.
    if (int.MaxValue == remainTime) {
      m_RemainTime.text = string.Empty;
    } else {
      m_RemainTime.text = Util.GetStringItemRemainTime(remainTime, false);
    }
  }

  /// <summary>
  /// 팝업 타입별 UI 갱신
  /// </summary>
  private void RefreshBottomUI()
  {
    // 삭제 버튼 활성화
    bool isDelete = null == m_InvenDB || ( m_InvenDB.m_bExtend && (0 >= m_InvenDB.GetRemainTime()) );
    // Deletion is offered when there is no inventory record, or when the item is extendable and
    // its time has run out (remaining time of zero or less).
    m_DeleteBtnObj.SetActive( isDelete );

    // 타입별 UI갱신
    switch (m_Type) {
      case DetailPopupType.BuyMode:
        // 남은시간표시
        m_RemainTime.gameObject.SetActive( true );

        List<ShopItemDB> buyList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList( m_Data.m_GroupShop, m_Data.m_ItemCode );

        // Slots beyond the shop list are hidden.
        for (int i = 0; i < m_BuyItems.Length; ++i) {
          if (i < buyList.Count) {
            m_BuyItems[i].gameObject.SetActive(true);
            m_BuyItems[i].Set(buyList[i], (m_Data), OnBuy);
          } else {
            m_BuyItems[i].gameObject.SetActive(false);
          }
        }
      break;

      case DetailPopupType.SaleMode:
        // 남은시간표시
        m_RemainTime.gameObject.SetActive(true);

        List<ShopItemDB> saleList = ClassSingleton<ItemManager>.Instance.GetShopItemDBList( m_Data.m_GroupShop, m_Data.m_ItemCode );

        for (int i = 0; i < m_SaleItems.Length; ++i) {
          if(i < saleList.Count) {
            m_SaleItems[i].gameObject.SetActive(true);
            m_SaleItems[i].Set(saleList[i], (m_Data), OnBuy);
          } else {
            m_SaleItems[i].gameObject.SetActive(false);
          }
        }

      break;

      case DetailPopupType.InvenMode:
        // 남은시간표시
        m_RemainTime.gameObject.SetActive( true );

        // 인벤토리 = 미리 배치된 리스트로(현재 설계 상 보트 변경시에는 전체 초기화가 되는관계로 무브리스 불필요)
        if (m_IsInit) {
          // Later refreshes only rebuild data and positions, since the slot clones already exist.
          StartCoroutine(RefreshInvenListUI(false));
        }
        else {
          // On the first inventory display, the list item asset is loaded and the slots are built.
          StartCoroutine( this.CoLoadInven() );
        }
      break;

      default:
        // 남은시간표시하지 않음
        m_RemainTime.gameObject.SetActive( false );
      break;
    }

    // 핸재 용도에 맞는 UI 활성화
    m_ModeObjs[(byte)m_Type].SetActive( true );
  }

  /// <summary>
  /// 팝업 닫기
  /// </summary>
  public void Hide()
  {
    Close();
  }

  public void OnClose()
  {
    Hide();
  }

  /// <summary>
  /// UI 갱신 처리
  /// </summary>
  private void OnRefreshUI(object message)
  {
    // Events that arrive while the popup is hidden are ignored. Show rebuilds everything the next
    // time it opens.
    if (false == gameObject.activeSelf) {
      return;
    }

    this.RefreshUI();
  }

  /// <summary>
  /// 캐릭터구매
  /// </summary>
  /// <param name="shopDB">구매할 캐릭터성보</param>
  public void OnBuy(ShopItemDB shopDB)
  {
    // The wait indicator is left showing here and the server's reply is not handled in this class.
    // Refreshes come back through the item events.
    WaitProgress.Instance.Show();
    ShareType.S_PERIOD_ITEM_BASE_INFO itemInfo = new ShareType.S_PERIOD_ITEM_BASE_INFO();
    itemInfo.nItemCode = shopDB.m_ItemCode;
    itemInfo.byPeriod = shopDB.m_byPeriod;

    NetworkClient.Instance.GetProxy().ExtendActivateItem(HostID.HostID_Server, RmiContext.SecureReliableSend, itemInfo);
  }

  /// <summary>
  /// 캐릭터 선택
  /// </summary>
  /// <param name="periodItemDB">사용할 캐릭터데이터</param>
  public void OnUse(PeriodItemDB periodItemDB)
  {
    WaitProgress.Instance.Show();
    ShareType.S_PERIOD_ITEM_BASE_INFO itemInfo = new ShareType.S_PERIOD_ITEM_BASE_INFO();
    itemInfo.nItemCode = periodItemDB.m_ItemCode;
    itemInfo.byPeriod = periodItemDB.m_byPeriod;

    NetworkClient.Instance.GetProxy().ActivatePeriodItem(HostID.HostID_Server, RmiContext.SecureReliableSend, itemInfo);
  }

  /// <summary>
  /// 기간제 아이템 삭제
  /// </summary>
  public void OnDeleteItem()
  {
    // The character's current label text is inserted into the localized confirmation text.
    string msg = string.Format( ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_POPUP_INVEN_DELETE_ITEM) ,m_CharacterName.text); 

    // The cast selects the OK/Close overload. A bare null would match both the closeBtn Action
    // overload and the string okBtnText overload.
    Messagebox.Instance.Show(msg, CallbackDeleteItem, (System.Action)null);
  }

  /// <summary>
  /// 아이템 삭제 (네트워크)
  /// </summary>
  private void CallbackDeleteItem()
  {
    WaitProgress.Instance.Show();

    // The delete request is sent, and the popup hides without waiting for the reply.
    NetworkClient.Instance.GetProxy().DeleteActivateItem(HostID.HostID_Server, RmiContext.SecureReliableSend, m_Data.m_ItemCode);

    Hide();
  }

  #region Inventory

  private IEnumerator CoLoadInven()
  {
    // The indicator stays up through loading and list building, and m_IsInit is set only after
    // both finish.
    WaitProgress.Instance.Show();
    yield return StartCoroutine( AssetBundleManager.Instance.CoLoad("Patch", "/UI/", "ListItem_Goods_Inven") );

    yield return StartCoroutine( RefreshInvenList() );

    WaitProgress.Instance.Hide();

    m_IsInit = true;
  }

  /// <summary>
  /// 아이템 리스트 갱신
  /// </summary>
  private IEnumerator RefreshInvenList()
  {
    if (null == m_WrapContent) {
      yield break;
    }

    // The list is emptied first, so a missing period dictionary leaves the wrap list with no data.
    m_InvenList.Clear();

    Dictionary<byte, PeriodItemDB> dictPeriodDB = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);

    if (null == dictPeriodDB) {
      yield break;
    }

    WaitProgress.Instance.Show();

    // Waits one frame before rebuilding the list.
    yield return true;

    m_InvenList.Clear();
    foreach (PeriodItemDB periodItemDB in dictPeriodDB.Values) {
      m_InvenList.Add(periodItemDB);
    }

    m_InvenList.Sort(new PeriodItemSort());

    m_WrapContent.minIndex = 0;

    // The range is padded up to six slots. With 3 periods, maxIndex is 5 and indices 3 to 5 are
    // drawn as empty cards. With 9 periods, maxIndex is 8.
    if (m_MinItemCount > m_InvenList.Count) {
      m_WrapContent.maxIndex = m_MinItemCount - 1;
    } else {
      m_WrapContent.maxIndex = (m_InvenList.Count - 1);
    }

    // Creates the slots before the callback is assigned and the items are sorted, so
    // SortAlphabetically can lay the clones out.
    yield return StartCoroutine( MakeListPrefabs() );
    
    m_WrapContent.onInitializeItem = this.ChangeCard;
    m_WrapContent.SortAlphabetically();
    m_ScrollView.ResetPosition();

    if (m_InvenList.Count < m_MinMoveCount) {
      m_ScrollView.disableDragIfFits = true;
    } else {
      m_ScrollView.disableDragIfFits = false;
    }

    WaitProgress.Instance.Hide();
  }

  private IEnumerator MakeListPrefabs()
  {
    // Reads the asset that CoLoadInven loaded, and creates nothing if that load failed.
    GameObject newObj = ResourceLoader.Instance.Get<GameObject>("Patch", "/UI/ListItem_Goods_Inven");

    if (null != newObj) {
      Transform tfParent = m_WrapContent.transform;

      for (int i = 0; i < m_MinItemCount; ++i) {
        GameObject clone = (GameObject)GameObject.Instantiate(newObj, Vector3.zero, Quaternion.identity);

        if (null != clone) {
          // A numeric suffix gives each clone a distinct name.
          clone.name = string.Format("{0}_{1}", clone.name, i.ToString());
          // Local transforms are reset after parenting, so each clone starts at the wrap content's
          // origin at unit scale.
          clone.transform.parent = tfParent;
          clone.transform.localPosition = Vector3.zero;
          clone.transform.localRotation = Quaternion.identity;
          clone.transform.localScale = Vector3.one;

          // Atlas application runs as its own coroutine and may finish after this method returns.
          StartCoroutine(Util.CoApplyAtlas(clone, this));
        }
      }
    }

    yield break;
  }

  /// <summary>
  /// Inventory UI onInitializeItem위한 함수
  /// </summary>
  private void ChangeCard(GameObject InItemObj, int InWrapIndex, int InRealIndex)
  {
    // The wrap content calls this for every slot it repositions.
    if (null == InItemObj) {
      return;
    }

    ListItem_Goods_Inven itemInven = InItemObj.GetComponent<ListItem_Goods_Inven>();

    if (null == itemInven) {
      return;
    }

    int index = InRealIndex;

    // Indices in the padding past the owned periods get an empty card.
    if (null == m_InvenList || 0 > index || m_InvenList.Count <= index) {
      itemInven.Set(null, null, null);
    }
    else {
      // Card selection activates the chosen period through OnUse.
      itemInven.Set(m_InvenList[index], m_Data, OnUse);
    }
  }

  /// <summary>
  /// 무브리스용 리스트 갱신
  /// </summary>
  private IEnumerator RefreshInvenListUI(bool InMoveless)
  {
    if (null == m_WrapContent) {
      yield break;
    }

    // Repeats the data rebuild of RefreshInvenList without creating clones or reassigning the item
    // callback.
    m_InvenList.Clear();

    Dictionary<byte, PeriodItemDB> dictPeriodDB = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(m_Data.m_ItemCode);

    if (null == dictPeriodDB) {
      yield break;
    }

    WaitProgress.Instance.Show();

    yield return true;

    m_InvenList.Clear();
    foreach (PeriodItemDB periodItemDB in dictPeriodDB.Values) {
      m_InvenList.Add(periodItemDB);
    }

    m_InvenList.Sort(new PeriodItemSort());

    m_WrapContent.minIndex = 0;

    if (m_MinItemCount > m_InvenList.Count) {
      m_WrapContent.maxIndex = m_MinItemCount - 1;
    }
    else {
      m_WrapContent.maxIndex = (m_InvenList.Count - 1);
    }

    // Moveless sorting keeps the current scroll position. The other branch re-sorts the slots and
    // scrolls back to the start.
    if (InMoveless) {
      m_WrapContent.SortBasedMoveless();
    }
    else {
      m_WrapContent.SortAlphabetically();
      m_ScrollView.ResetPosition();
    }

    // Waits one more frame before the indicator is hidden.
    yield return true;

    WaitProgress.Instance.Hide();
  }

  #endregion
}
