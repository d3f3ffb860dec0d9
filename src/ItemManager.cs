/*
 * Keeps the client-side item state: an item table loaded from an XML text asset, the player's
 * inventory, timed stacks per item, equipped slots and shop offers. Awake builds every container
 * and then loads the table. After that, server lists arriving as FastArray batches add, update or
 * remove entries. The active, count and period paths share one InvenDB per item code: each creates
 * it if missing and reuses it otherwise. Period removals rebuild that entry's totals from
 * m_PeriodItem, or drop the entry. The gacha capture rides on the period add and update paths, and
 * the billing-code lookup is filled by the shop loader.
 */
using System;
using System.Collections.Generic;
using Nettention.Proud;

public class ItemManager : ClassSingleton<ItemManager>
{
#region Variable

    /// <summary>
    /// Reused for every load of the item table; it is null after OnDestroy, which makes
    /// LoadItemTable return at once.
    /// </summary>
    ParserXML                                                          m_ParserXML   = null; // XML 로더.
    /// <summary>
    /// One entry per item code; a reload rewrites entries in place and never removes them, so a
    /// code whose row later turns unused keeps its older data.
    /// </summary>
    Dictionary<Int32, ItemTableData>                                   m_ItemTable   = null; // ItemCode        / ItemData
    /// <summary>
    /// Lists of table entries under their G1 byte, rebuilt on each LoadItemTable in row order.
    /// </summary>
    Dictionary<Byte, List<ItemTableData>>                              m_GroupItemTable = null; // ItemGroup1   / ItemTableData
    /// <summary>
    /// Inventory entry per item code, shared by the active, count and period paths.
    /// </summary>
    Dictionary<Int32, InvenDB>                                         m_InvenItem   = null; // ItemCode        / InvenDBData
    /// <summary>
    /// Period stacks by item code, then by period value, then the stack record. RemovePeriodItemDB
    /// drops an inner dictionary once its last period is gone, so it leaves no code with an empty
    /// one.
    /// </summary>
    Dictionary<Int32, Dictionary<Byte, PeriodItemDB>>                  m_PeriodItem  = null; // ItemCode        / Period / PeriodDBData
    /// <summary>
    /// Last period record written by AddPeriodItemDB or UpdatePeriodItemDB while capture is on;
    /// when a batch holds several items, the last one processed wins.
    /// </summary>
    PeriodItemDB                                                       m_GachaResultItem = null;
    /// <summary>
    /// Changed only through SetSaveGachaReady.
    /// </summary>
    bool                                                               m_IsSaveGachaItem = false;
    /// <summary>
    /// Slot to item code; GetEquipItemCode answers 0 for a slot that is not present.
    /// </summary>
    Dictionary<ShareType.E_EQUIP_TYPE, Int32>                          m_EquipItem   = null; // E_EQUIP_TYPE    / ItemCode

    /// <summary>
    /// Category, then item code, then every offer row received for that pair, in arrival order.
    /// </summary>
    Dictionary<ShopDBCategory, Dictionary<int, List<ShopItemDB>>>      m_ShopItem;             // 전체 상점 아이템 리스트
    /// <summary>
    /// Offers indexed by billing code; the first offer seen with a given code is kept and later
    /// ones are ignored.
    /// </summary>
    Dictionary<string, ShopItemDB> m_AndroidShopItem;

#endregion
#region ClassSingleton Method

    /// <summary>
    /// The containers are created before LoadItemTable, which writes into m_ItemTable and
    /// m_GroupItemTable.
    /// </summary>
    protected override void Awake()
    {
        m_ParserXML =   new ParserXML();
        m_ItemTable =   new Dictionary<Int32, ItemTableData>();
        m_GroupItemTable = new Dictionary<Byte, List<ItemTableData>>();
        m_InvenItem =   new Dictionary<Int32, InvenDB>();
        m_PeriodItem =  new Dictionary<Int32, Dictionary<Byte, PeriodItemDB >>();
        m_EquipItem =   new Dictionary< ShareType.E_EQUIP_TYPE, Int32>();
        m_ShopItem =    new Dictionary<ShopDBCategory, Dictionary<int, List<ShopItemDB>>>();
        m_AndroidShopItem = new Dictionary<string, ShopItemDB>();
        LoadItemTable();
    }

    /// <summary>
    /// Dropping the parser makes any later LoadItemTable call return without work.
    /// </summary>
    protected override void OnDestroy()
    {
        m_ParserXML = null;
        Util.DestroyDictionary<Int32, ItemTableData>(ref m_ItemTable);
        Util.DestroyDictionary<Byte, List<ItemTableData>>(ref m_GroupItemTable);
        Util.DestroyDictionary<Int32, InvenDB>(ref m_InvenItem);
        Util.DestroyDictionary<Int32, Dictionary<Byte, PeriodItemDB>>(ref m_PeriodItem);
        Util.DestroyDictionary<ShareType.E_EQUIP_TYPE, Int32>(ref m_EquipItem);
        Util.DestroyDictionary<string, ShopItemDB>(ref m_AndroidShopItem);
        Util.DestroyDictionary<ShopDBCategory, Dictionary<int, List<ShopItemDB>>>(ref m_ShopItem);
    }

#endregion
#region Public Method

    /// <summary>
    /// Reads every row of the "ItemTable" asset into the table. If the parser is gone or the load
    /// fails, it returns without touching anything, so earlier data stays in place.
    /// </summary>
    public void LoadItemTable()
    {
        if (m_ParserXML == null) return;

        if (m_ParserXML.Load(ScriptManager.Instance.GetTextAsset("ItemTable")) == false) return;

        int     nCount = m_ParserXML.GetCount();
        ItemTableData   tTableData;
        List<ItemTableData>     ItemList; // 0~9
        // Group lists are destroyed and the map cleared before reading, so the group index holds
        // only rows from this load while m_ItemTable keeps prior entries.
        foreach (Byte Type in m_GroupItemTable.Keys)
        {
            ItemList = m_GroupItemTable[Type];
            Util.DestroyList<ItemTableData>( ref ItemList);
        }
        m_GroupItemTable.Clear();

        for (int i = 0; i < nCount; ++i)
        {
            // Rows with Used equal to 0 are skipped; any other value counts as used.
            bool bUsed = m_ParserXML.GetDataInt(i, "Used") == 0 ? false : true;
            if (bUsed == false) continue;

            // Look By ItemCode.
            int nItemCode = m_ParserXML.GetDataInt(i, "Code");
            // A code repeated in the table reuses one object, so the later row's values win, while
            // the group list below receives that object once per row.
            if (m_ItemTable.ContainsKey(nItemCode))
            {
                tTableData = m_ItemTable[nItemCode];
            }
            else
            {
                tTableData = new ItemTableData();
                m_ItemTable.Add(nItemCode, tTableData);
            }
            
            // Set Item Data.
            tTableData.m_ItemCode   = nItemCode;
            tTableData.m_Group1     = m_ParserXML.GetDataByte(i, "G1");
            tTableData.m_Group2     = m_ParserXML.GetDataByte(i, "G2");
            tTableData.m_Group3     = m_ParserXML.GetDataByte(i, "G3");
            tTableData.m_Sort       = m_ParserXML.GetDataInt(i, "Sort");
            // ShopG is cast straight to ShopDBCategory with no range check, so a byte outside the
            // enum is stored as is.
            tTableData.m_GroupShop  = (ShopDBCategory)m_ParserXML.GetDataByte(i, "ShopG");
            tTableData.m_Name1Line  = m_ParserXML.GetDataInt(i, "Name1");
            tTableData.m_Name2Line  = m_ParserXML.GetDataInt(i, "Name2");
            tTableData.m_ImgName    = m_ParserXML.GetData(i, "Img");
            tTableData.m_Desc       = m_ParserXML.GetDataInt(i, "Desc");
            tTableData.m_DiaPrice   = m_ParserXML.GetDataInt(i, "DPrice");
            tTableData.m_CoinPrice3 = m_ParserXML.GetDataInt(i, "C3Price");
            tTableData.m_CoinPrice7 = m_ParserXML.GetDataInt(i, "C7Price");
            tTableData.m_CoinPrice30 = m_ParserXML.GetDataInt(i, "C30Price");
            // For Infi any nonzero value means infinite. Extd works differently: only the value 2
            // sets m_IsExtend, so 1 gives false.
            tTableData.m_IsInfinity = m_ParserXML.GetDataInt(i, "Infi") == 0 ? false : true;
            tTableData.m_IsExtend   = m_ParserXML.GetDataInt(i, "Extd") == 2 ? true : false;
            tTableData.m_PairItemCode = m_ParserXML.GetDataInt(i, "Pair");
            tTableData.m_Season     = m_ParserXML.GetDataInt(i, "Season");


            // The equip slot is derived from the first two group bytes, so it has to follow the
            // reads of G1 and G2.
            tTableData.m_EquipType  = Util.ChangeEquipType(tTableData.m_Group1, tTableData.m_Group2);

            if (m_GroupItemTable.ContainsKey(tTableData.m_Group1))
            {
                m_GroupItemTable[tTableData.m_Group1].Add(tTableData);
            }
            else
            {
                m_GroupItemTable.Add(tTableData.m_Group1, new List<ItemTableData>());
                m_GroupItemTable[tTableData.m_Group1].Add(tTableData);
            }
        }
    }

    /// ItemCode를 Key로 아이템 정보 얻기
    public ItemTableData GetItemData(int itemCode)
    {
        // Null for a code not in the table, including codes whose rows were skipped as unused.
        if (m_ItemTable.ContainsKey(itemCode) == false) return null;
        return m_ItemTable[itemCode];
    }
    /// <summary>
    /// Casts the enum to its byte to index by G1. It returns the stored list itself, so a caller
    /// that changes it changes the index. Returns null for a group with no used rows.
    /// </summary>
    public List<ItemTableData> GetGroupItemTableDatas( ItemGroupOne eGroup)
    {
        Byte   byGroup = (Byte)eGroup;
        if (m_GroupItemTable.ContainsKey(byGroup) == false) return null;
        return m_GroupItemTable[byGroup];
    }

    /// 인벤토리에 아이템 추가.(기간제 아이템)
    public void AddActiveItemDB(FastArray<ShareType.S_ACTIVATE_ITEM_INFO> ItemList)
    {
        // Each server entry creates or refreshes the inventory entry for its code; how the fields
        // are filled depends on the code's table group.
        ShareType.S_ACTIVATE_ITEM_INFO   Current;
        InvenDB   ItemData;

        // The scene is read once for the whole batch and decides the new-item flag below.
        SceneBase   CurScene = ClassSingleton<GameDocument>.Instance.GetScene();

        for (int i = 0; i < ItemList.Count; ++i)
        {
            Current = ItemList[i];

            // 해당 아이템이 있는지?
            if (m_InvenItem.ContainsKey(Current.nItemCode))
            {
                ItemData = m_InvenItem[Current.nItemCode];
            }
            else
            {
                ItemData = new InvenDB();
                m_InvenItem.Add(Current.nItemCode, ItemData);
            }

            // 아이템 정보 저장.
            ItemData.m_ItemCode = Current.nItemCode;
            ItemTableData ItemTable = GetItemData(ItemData.m_ItemCode);
            // A code missing from the table is logged, but its inventory entry stays with only the
            // code set.
            if (ItemTable == null)
            {
                Logger.onError( "[ItemManager] AddActiveItemDB." + ItemData.m_ItemCode.ToString() + ".null");
            }
            else if (ItemTable.m_Group1 == (byte)ItemGroup1.SpecialItem)    // Special
            {
                // Items of the special group are stored as infinite and untimed; the server's
                // remaining time and activation state are not used for them.
                ItemData.m_bPeriod      = false;
                ItemData.m_bInfinity    = true;
            }
            else
            {
                ItemData.m_bPeriod      = true;
                ItemData.m_bExtend      = Current.bExtend;
                ItemData.m_bActive      = Current.bActivate;
                // Other items take activation, extension and remaining seconds from the server and
                // are marked usable.
                ItemData.SetRemainTime(Current.nRemainSecond);
                ItemData.m_bNoneUse     = false;
            }

            // 로그인단계에서 지급한 건지 알아본다.

            if (CurScene is SceneLogin == false && CurScene is SceneLogin2 == false)
            {
                // Items granted while a login scene is current are not flagged new. In any other
                // scene m_bNew is set, and that includes having no scene, since a null reference
                // matches no type test. Nothing here clears the flag.
                ItemData.m_bNew = true;
            }
        }
    }
    /// 인벤토리에 있던 아이템 제거.(기간제 아이템)
    public void RemoveActiveItemDB(FastArray<Int32> ItemList)
    {
        // An entry is removed only when its code has no period stacks left in m_PeriodItem. An
        // item still holding stacks keeps its inventory entry, and an unknown code is skipped.
        int     nItemCode;
        InvenDB   ItemData = null;
        for (int i = 0; i < ItemList.Count; ++i)
        {
            nItemCode = ItemList[i];

            if ( m_InvenItem.TryGetValue(nItemCode, out ItemData) )
            {
                if (m_PeriodItem == null ||
                    m_PeriodItem.ContainsKey(nItemCode) == false ||
                    m_PeriodItem[nItemCode].Count == 0)
                {
                    ItemData = null;
                    m_InvenItem.Remove(nItemCode);
                }
            }
        }
    }

    /// 인벤토리에 아이템 추가.(무한(횟수) 아이템)
    public void AddCountItemDB(FastArray<ShareType.S_ITEM_INFO> ItemList)
    {
        // Count items are stored as infinite and untimed, and the server's count replaces any
        // earlier count rather than adding to it.
        ShareType.S_ITEM_INFO     Current;
        InvenDB   ItemData;

        SceneBase  CurScene = ClassSingleton<GameDocument>.Instance.GetScene();

        for (int i = 0; i < ItemList.Count; ++i)
        {
            Current = ItemList[i];

            // 해당 아이템이 있는지?
            if (m_InvenItem.ContainsKey(Current.nItemCode))
            {
                ItemData = m_InvenItem[Current.nItemCode];
            }
            else
            {
                ItemData = new InvenDB();
                m_InvenItem.Add(Current.nItemCode, ItemData);
            }

            // 아이템 정보 저장.
            ItemData.m_ItemCode     = Current.nItemCode;
            ItemData.m_bPeriod      = false;
            ItemData.m_Count        = Current.nCount;
            ItemData.m_bInfinity    = true;

            // 로그인단계에서 지급한 건지 알아본다.
            if (CurScene is SceneLogin == false && CurScene is SceneLogin2 == false)
            {
                // Same login-scene rule as in AddActiveItemDB.
                ItemData.m_bNew = true;
            }
        }
    }

    /// 인벤토리에 있던 아이템 제거.(무한(횟수) 아이템)
    public void RemoveCountItemDB(FastArray<Int32> ItemList)
    {
        // Unlike RemoveActiveItemDB, removal here ignores period stacks.
        int     nItemCode;
        InvenDB   ItemData = null;
        for (int i = 0; i < ItemList.Count; ++i)
        {
            nItemCode = ItemList[i];

            if (m_InvenItem.TryGetValue(nItemCode, out ItemData))
            {
                ItemData = null;
                m_InvenItem.Remove(nItemCode);
            }
        }
    }


    /// <summary>
    /// Returns the live entry, or null when the code has none.
    /// </summary>
    public InvenDB GetInvenDB(Int32 itemCode)
    {
        if (m_InvenItem.ContainsKey(itemCode) == false)
            return null;

        return m_InvenItem[itemCode];
    }

    public void RemoveInvenDB(Int32 itemCode)
    {
        InvenDB     tDB;
        if (m_InvenItem.TryGetValue(itemCode, out tDB))
        {
            tDB = null;
            m_InvenItem.Remove(itemCode);
        }
    }
    /// <summary>
    /// Empties only the inventory; period stacks, equipped slots and shop data stay as they are.
    /// </summary>
    public void ClearInven()
    {
        m_InvenItem.Clear();
    }

    #region Period 기간제 아이템

    /// 인벤토리에 아이템 추가.(기간제 아이템)
    public void AddPeriodItemDB(FastArray< ShareType.S_PERIOD_ITEM_INFO> ItemList)
    {
        // Records each received stack under its code and period, then folds its count and days
        // into the inventory entry for that code.
        ShareType.S_PERIOD_ITEM_INFO Current;
        Dictionary<Byte, PeriodItemDB>  PeriodDict;
        PeriodItemDB    PeriodData;
        InvenDB       ItemData;
        ItemTableData   TableData;

        for (int i = 0; i < ItemList.Count; ++i)
        {
            Current = ItemList[i];

            // Set Period
            if (m_PeriodItem.TryGetValue(Current.nItemCode, out PeriodDict) == false)
            {
                PeriodDict = new Dictionary<Byte, PeriodItemDB>();
                // A code seen for the first time gets its own period dictionary.
                m_PeriodItem.Add(Current.nItemCode, PeriodDict);
            }
            if (PeriodDict.TryGetValue(Current.byPeriod, out PeriodData) == false)
            {
                PeriodData = new PeriodItemDB();
                PeriodDict.Add(Current.byPeriod, PeriodData);
            }
            // The stack record takes the received count as is, while the inventory totals below
            // grow by it.
            PeriodData.m_ItemCode  = Current.nItemCode;
            PeriodData.m_byPeriod = Current.byPeriod;
            PeriodData.m_Count     = Current.nCount;
            // Capture happens before the table check, so a code absent from the table can still
            // become the gacha result.
            if (m_IsSaveGachaItem)
                m_GachaResultItem = PeriodData;

            // Set Inven
            if (m_InvenItem.TryGetValue( Current.nItemCode, out ItemData) == false)
            {
                // Without a table row no inventory entry is made, though the period stack above
                // stays recorded.
                TableData = ClassSingleton<ItemManager>.Instance.GetItemData( Current.nItemCode);
                if (TableData == null)
                    continue;

                // 해당 아이템이 없다. 이떄는 TableData에서 item정보 가져온다.
                ItemData = new InvenDB();
                m_InvenItem.Add( Current.nItemCode, ItemData);
                ItemData.m_ItemCode         = Current.nItemCode;
                ItemData.m_bPeriod          = true;
                ItemData.m_bActive          = false;
                ItemData.m_bInfinity        = false;
                // Extension comes from the table flag; the entry starts inactive and marked
                // unused.
                ItemData.m_bExtend          = TableData.m_IsExtend;
                ItemData.m_bNoneUse         = true;
                // A new entry starts with the stack count and period times count. For example,
                // nCount 3 at 7 days records 3 and 21.
                ItemData.m_PeriodCount      = Current.nCount;
                ItemData.m_PeriodTotalDay   = Current.byPeriod * Current.nCount;
            }
            else
            {
                // 해당 아이템이 있다. find Period
                ItemData.m_PeriodCount      += Current.nCount;
                // An existing entry accumulates: its count grows by nCount and its days by period
                // times nCount.
                ItemData.m_PeriodTotalDay   += Current.byPeriod * Current.nCount;
            }
        }
    }
    /// <summary>
    /// Works in two passes. First, each received stack gets its new count and its code is collected
    /// once. Then, for each touched code, the inventory totals are rebuilt from all its stacks, not
    /// only the received ones. Each received code and period has to exist already as a stack, since
    /// the result of GetPeriodDB is used directly.
    /// </summary>
    public void UpdatePeriodItemDB(FastArray<ShareType.S_PERIOD_ITEM_INFO> ItemList)
    {
        ShareType.S_PERIOD_ITEM_INFO Current;
        List<Int32> ItemCodes = new List<Int32>();
        PeriodItemDB    PeriodData;
        for ( Int32 i = 0; i < ItemList.Count; i++)
        {
            Current = ItemList[i];
            PeriodData = GetPeriodDB( Current.nItemCode, Current.byPeriod);
            PeriodData.m_Count = Current.nCount;
            if( ItemCodes.Contains( Current.nItemCode) == false)
                ItemCodes.Add( Current.nItemCode);
            if (m_IsSaveGachaItem)
                m_GachaResultItem = PeriodData;
        }
        InvenDB ItemData;
        Dictionary<Byte, PeriodItemDB> PeriodDict;
        // The enumerator is stepped by hand, once per element, with the loop bound taken from the
        // dictionary count.
        Dictionary<Byte, PeriodItemDB>.ValueCollection.Enumerator itrValue;
        for (int i = 0; i < ItemCodes.Count; i++)
        {
            ItemData = ClassSingleton<ItemManager>.Instance.GetInvenDB( ItemCodes[i]);
            if (ItemData == null)
                continue;
            PeriodDict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict( ItemCodes[i]);
            itrValue = PeriodDict.Values.GetEnumerator();
            // Totals are zeroed and rebuilt; for example, stacks {3 x1, 7 x2} give a count of 3
            // and days of 3 + 14 = 17.
            ItemData.m_PeriodCount = 0;
            ItemData.m_PeriodTotalDay = 0;
            for (int l = 0; l < PeriodDict.Count; l++)
            {
                itrValue.MoveNext();
                PeriodData = itrValue.Current;
                // m_bNew is rewritten for every stack, so only the last one enumerated decides it:
                // the flag is true when that stack's count exceeds the sum of the stacks before
                // it.
                ItemData.m_bNew = ItemData.m_PeriodCount < PeriodData.m_Count;
                ItemData.m_PeriodCount += PeriodData.m_Count; 
                ItemData.m_PeriodTotalDay += PeriodData.m_Count * PeriodData.m_byPeriod;
            }
        }
        ItemCodes.Clear(); ItemCodes = null;
    }
    /// 인벤토리에 있던 아이템 제거.(기간제 아이템)
    public void RemovePeriodItemDB(FastArray<ShareType.S_PERIOD_ITEM_BASE_INFO> ItemList)
    {
        // Drops the named stacks, then recomputes or removes the inventory entry for every code
        // that lost one. Entries naming an unknown code or period are skipped and never reach the
        // second pass.
        ShareType.S_PERIOD_ITEM_BASE_INFO Current;
        Dictionary<Byte, PeriodItemDB> PeriodData;
        PeriodItemDB Period;
        List<Int32> ItemCodes = new List<Int32>();
        for (int i = 0; i < ItemList.Count; ++i)
        {
            Current = ItemList[i];
            // 해당 아이템이 없거나, 기간 정보가 없을경우 스킵. 예외처리. 서버에서 있을경우에만 보냄.
            if (m_PeriodItem.TryGetValue(Current.nItemCode, out PeriodData) == false)
                continue;
            if (PeriodData.TryGetValue(Current.byPeriod, out Period) == false)
                continue;
            if (ItemCodes.Contains(Current.nItemCode) == false)
                ItemCodes.Add( Current.nItemCode);
            Period = null;
            PeriodData.Remove(Current.byPeriod);
            // A code whose last period is gone leaves m_PeriodItem, which is what makes
            // GetPeriodDBDict return null in the second pass.
            if (PeriodData.Count == 0)
            {
                PeriodData = null;
                m_PeriodItem.Remove(Current.nItemCode);
            }
        }
        InvenDB ItemData;
        Dictionary<Byte, PeriodItemDB>  PeriodDict;
        Dictionary<Byte, PeriodItemDB>.ValueCollection.Enumerator   itrValue;
        for (int i = 0; i < ItemCodes.Count; i++)
        {
            ItemData = ClassSingleton<ItemManager>.Instance.GetInvenDB(ItemCodes[i]);
            if (ItemData == null)
                continue;
            PeriodDict = ClassSingleton<ItemManager>.Instance.GetPeriodDBDict(ItemCodes[i]);
            // No stacks are left, so the inventory entry is removed entirely. A code without an
            // inventory entry is skipped above.
            if (PeriodDict == null)
            {
                ItemData.m_PeriodCount = 0;
                ItemData.m_PeriodTotalDay = 0;
                RemoveInvenDB(ItemCodes[i]);
            }
            else
            {
                itrValue = PeriodDict.Values.GetEnumerator();
                // Here the count is the sum of stack counts, as in UpdatePeriodItemDB. With
                // {7 x2, 30 x1} it gives 3 while the days sum to 44.
                ItemData.m_PeriodCount = 0;
                ItemData.m_PeriodTotalDay = 0;
                for (int c = 0; c < PeriodDict.Count; c++)
                {
                    itrValue.MoveNext();
                    Period = itrValue.Current;
                    ItemData.m_PeriodCount += Period.m_Count;
                    ItemData.m_PeriodTotalDay += Period.m_Count * Period.m_byPeriod;
                }
            }
        }
        ItemCodes.Clear(); ItemCodes = null;
    }

    /// <summary>
    /// Returns the live inner dictionary, or null when the code has no stacks.
    /// </summary>
    public Dictionary<Byte, PeriodItemDB> GetPeriodDBDict(Int32 itemCode)
    {
        Dictionary<Byte, PeriodItemDB> PeriodDict = null;
        if (m_PeriodItem.TryGetValue( itemCode, out PeriodDict) == false)
            return null;
        return PeriodDict;
    }
    /// <summary>
    /// Null when either the code or the period is absent.
    /// </summary>
    public PeriodItemDB GetPeriodDB(Int32 itemCode, Byte period)
    {
        Dictionary<Byte, PeriodItemDB> PeriodDict = null;
        if (m_PeriodItem.TryGetValue(itemCode, out PeriodDict) == false)
            return null;

        PeriodItemDB    PeriodDB;
        if (PeriodDict.TryGetValue(period, out PeriodDB) == false)
            return null;

        return PeriodDB;
    }

    /// <summary>
    /// Inner dictionaries are emptied before the outer one, so a caller still holding one from
    /// GetPeriodDBDict sees it empty.
    /// </summary>
    public void ClearPeriodDB()
    {
        if (m_PeriodItem == null)
            return;
        foreach (Dictionary<Byte, PeriodItemDB> PeriodDict in m_PeriodItem.Values)
        {
            PeriodDict.Clear();
        }
        m_PeriodItem.Clear();
    }

    #endregion
    #region m_GachaResultItem

    /// <summary>
    /// Switching capture on or off also clears the previous result. GetGachaResultItem then returns
    /// null until a period add or update runs with capture on.
    /// </summary>
    public void SetSaveGachaReady(bool isSave)
    {
        m_IsSaveGachaItem = isSave;
        m_GachaResultItem = null;
    }
    public PeriodItemDB GetGachaResultItem()
    { 
        return m_GachaResultItem;
    }

    #endregion

    #region Equip Item
    /// <summary>
    /// Replaces the slot map with the given list. Entries whose code is not in the inventory are
    /// skipped, so the inventory has to be loaded first for those items to count. Each slot may
    /// appear at most once, because Dictionary.Add throws on a repeated key.
    /// </summary>
    public void    EquipItem( FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
    {
        m_EquipItem.Clear();
        ShareType.S_EQUIPMENT_INFO Current;
        for ( Int32 i = 0; i < EquipmentList.Count; i++)
        {
            Current = EquipmentList[i];
            if (!m_InvenItem.ContainsKey(Current.nItemCode))
                continue;
            m_InvenItem[Current.nItemCode].m_bEquip = true;
            m_EquipItem.Add(Current.eSlot, Current.nItemCode);
        }
    }

    /// <summary>
    /// Applies per-slot changes one at a time. The previous code in the slot loses its equip flag
    /// and the slot takes the new code. The new code gains the flag if it is in the inventory. An
    /// EQUIP_CHANGE event is sent for every entry.
    /// </summary>
    public void    ChangeEquipItem(FastArray<ShareType.S_EQUIPMENT_INFO> EquipmentList)
    {
        ShareType.S_EQUIPMENT_INFO Current;
        Int32                      BeforeItemCode = -1;
        for ( Int32 i = 0; i < EquipmentList.Count; i++)
        {
            Current = EquipmentList[i];
            // -1 marks a slot that held no code before, and is passed on in the event.
            BeforeItemCode = -1;
            if (m_EquipItem.ContainsKey(Current.eSlot))
            {
                BeforeItemCode = m_EquipItem[Current.eSlot];
                if (m_InvenItem.ContainsKey(BeforeItemCode))
                {
                    m_InvenItem[BeforeItemCode].m_bEquip = false;
                }

                // An existing slot is overwritten in place; a slot seen for the first time is
                // added.
                m_EquipItem[Current.eSlot] = Current.nItemCode;
            }
            else
            {
                m_EquipItem.Add(Current.eSlot, Current.nItemCode);
            }

            if (m_InvenItem.ContainsKey(Current.nItemCode))
            {
                m_InvenItem[Current.nItemCode].m_bEquip = true;
            }
            else
            {
                // A code of 0 is only logged as a message, while any other code missing from the
                // inventory is logged as an error; either way the slot keeps the code.
                if (Current.nItemCode == 0)
                {
                    Logger.on(String.Format( "[ChangeEquipItem] ItemSlot : {0}, ItemCode : 0", Current.eSlot));
                }
                else
                {
                    Logger.onError( String.Format("[ChangeEquipItem] InvenItem Not Exist. ItemCode : {0}", Current.nItemCode));
                }
            }

            sEQUIP_CHANGE eventInfo = new sEQUIP_CHANGE();
            eventInfo.BeforeItemCode = BeforeItemCode;
            eventInfo.CurItemCode = Current.nItemCode;
            eventInfo.Slot = Current.eSlot;
            ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.EQUIP_CHANGE, eventInfo);
        }
    }

    /// <summary>
    /// 0 when the slot has never been set.
    /// </summary>
    public Int32    GetEquipItemCode(ShareType.E_EQUIP_TYPE slot)
    {
        Int32   ItemCode;
        if (m_EquipItem.TryGetValue(slot, out ItemCode))
            return ItemCode;

        return 0;
    }
    #endregion
    #region Shop Item

    /// <summary>
    /// Every row creates a new ShopItemDB and appends it to the list for its category and code.
    /// Rows are never merged, so receiving the same list twice doubles the offers.
    /// </summary>
    public void AddShopItemDB( FastArray<ShareType.S_SHOP_TABLE_INFO> ItemList)
    {
        Dictionary<Int32, List<ShopItemDB>>   ShopItemLists;
        List<ShopItemDB> ShopItemList;
        ShopItemDB  ItemData;
        ShopDBCategory Category;
        Int32   ItemCode;
        for ( Int32 i = 0; i < ItemList.Count; ++i)
        {
            Category = (ShopDBCategory)ItemList[i].byCategory;
            ItemCode = ItemList[i].nItemCode;
            if (m_ShopItem.TryGetValue(Category, out ShopItemLists))
            {
                if (ShopItemLists.TryGetValue(ItemCode, out ShopItemList))
                {
                    ItemData = new ShopItemDB();
                    ShopItemList.Add(ItemData);
                }
                else
                {
                    ShopItemList = new List<ShopItemDB>();
                    ShopItemLists.Add( ItemCode, ShopItemList);
                    ItemData = new ShopItemDB();
                    ShopItemList.Add(ItemData);
                }
            }
            else
            {
                ShopItemLists = new Dictionary<int, List<ShopItemDB>>();
                m_ShopItem.Add(Category, ShopItemLists);
                ShopItemList = new List<ShopItemDB>();
                ShopItemLists.Add(ItemCode, ShopItemList);
                ItemData = new ShopItemDB();
                ShopItemList.Add(ItemData);
            }
            // The category is written from the same row value used for the key, so m_Category
            // matches the dictionary the offer sits in.
            ItemData.m_ShopNo           = ItemList[i].nShopNo;
            ItemData.m_Category         = (ShopDBCategory)ItemList[i].byCategory;
            ItemData.m_ItemCode         = ItemList[i].nItemCode;
            ItemData.m_byPeriod         = ItemList[i].byItemPeriod;
            ItemData.m_Count            = ItemList[i].nItemCount;
            ItemData.m_CostType         = (ShopCostType)ItemList[i].byCostItemType;
            ItemData.m_fCost            = ItemList[i].fCost;
            ItemData.m_ExtendCostType   = (ShopCostType)ItemList[i].byExtendCostItemType;
            ItemData.m_ExtendCost       = ItemList[i].nExtendCost;
            ItemData.m_byDiscountRate   = ItemList[i].byDiscountRate;
            ItemData.m_BonusDia         = ItemList[i].nBonusDia;
            ItemData.m_BillingCode      = ItemList[i].strBillingCode;
            ItemData.m_Marked           = ItemList[i].byMark;
            ItemData.m_ItemType         = ItemList[i].byItemType;
            // Only rows with a non-empty billing code enter the billing index, and a repeated code
            // keeps its first offer.
            if (string.IsNullOrEmpty(ItemData.m_BillingCode) == false )
            {
                if (m_AndroidShopItem.ContainsKey(ItemData.m_BillingCode) == false)
                {
                    m_AndroidShopItem.Add(ItemData.m_BillingCode, ItemData);
                }
            }
        }
    }
    /// <summary>
    /// Returns the live per-category map, or null when the category never arrived.
    /// </summary>
    public Dictionary<Int32, List<ShopItemDB>> GetShopItemDBLists( ShopDBCategory category)
    {
        if (m_ShopItem == null)
            return null;
        if ( m_ShopItem.ContainsKey(category) == false)
            return null;
        return m_ShopItem[category];
    }
    public List<ShopItemDB> GetShopItemDBList(ShopDBCategory category, Int32 itemCode)
    {
        if (m_ShopItem == null)
            return null;
        if (m_ShopItem.ContainsKey(category) == false)
            return null;
        if (m_ShopItem[category].ContainsKey(itemCode) == false)
            return null;
        return m_ShopItem[category][itemCode];
    }
    /// <summary>
    /// Returns the first offer stored for the pair, which is the earliest row received; null when
    /// the list is missing or empty.
    /// </summary>
    public ShopItemDB GetMainShopItemDB(ShopDBCategory category, Int32 itemCode)
    {
        if (m_ShopItem == null)
            return null;
        if (m_ShopItem.ContainsKey(category) == false)
            return null;
        if (m_ShopItem[category].ContainsKey(itemCode) == false)
            return null;
        if (1 > m_ShopItem[category][itemCode].Count)
            return null;
        return m_ShopItem[category][itemCode][0];
    }
    /// <summary>
    /// The sku is looked up as a billing code from AddShopItemDB; returns null when it is unknown.
    /// </summary>
    public ShopItemDB GetAndroidShopDB(string sku)
    {
        if (m_AndroidShopItem.ContainsKey(sku) == false)
        {
            return null;
        }
        return m_AndroidShopItem[sku];
    }
    public int GetAndroidShopDBCount()
    {
        if (m_AndroidShopItem == null)
            return 0;
        return m_AndroidShopItem.Count;
    }
    #endregion
#endregion
}
