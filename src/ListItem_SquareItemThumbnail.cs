/*
 * Square reward thumbnail for a mailbox entry. SetData runs a handler for the reward type that
 * sets the name label, a count text and the thumbnail name and folder; it then stores the item
 * code and type and loads the thumbnail. The CoLoadThumbnail override waits for the base load to
 * finish before arranging the texture and applying scale and rotation, so the transform lands on
 * the loaded image. Awake fills the base-class scale fields and the item tilt but does not call
 * Init. Null data is ignored.
 */
using System.Collections;
using UnityEngine;

public class ListItem_SquareItemThumbnail : ListItemBase
{
    [SerializeField]
    UILabel m_Count = null;

    /// <summary>
    /// The coin rotation stays identity; Awake gives the item rotation a -38.53 degree Z tilt.
    /// </summary>
    Quaternion c_qCoin = Quaternion.identity;
    Quaternion c_qItem = Quaternion.identity;

    // 유탄 스케일 값이 커서 처리하기위함.
    Vector3 c_GrenadeScale = new Vector3(0.7f, 0.7f, 1);

    #region START PROCESS
    void Awake()
    {
        c_CoinScale.Set(0.6f, 0.6f, 1);
        c_ItemScale.Set(0.25f, 0.25f, 1);
        c_CharacterScale.Set(0.79f, 0.79f, 1);
        c_qItem.eulerAngles = new Vector3(0, 0, -38.53f);
    }
    #endregion

    #region END PROCESS
    void OnDestroy()
    {
        m_Count = null;
    }
    #endregion

    #region INTERFACE
    void SetCount(string InCount)
    {
        if (null != m_Count)
        {
            m_Count.text = InCount;
        }
    }

    public void SetData(MailBoxData InData)
    {
        if (InData == null)
        {
            return;
        }

        // Types 2 and 6 both use the diamond handler. Unlisted types keep the earlier labels and
        // thumbnail fields, but their code and type are still stored and the thumbnail still
        // loads.
        switch (InData.byItemType)
        {
            case 1:
                OnCoin(InData);
                break;
            case 2:
            case 6:
                OnDia(InData);
                break;
            case 3:
                OnDollar(InData);
                break;
            case 4:
                OnWon(InData);
                break;
            case 5:
                OnItem(InData);
                break;
        }        
        
        // These two fields feed ChangeTransform once the thumbnail has loaded.
        m_UniqueIndex = InData.nItemCode; 
        m_ByteData = InData.byItemType;
        LoadThumbnail();
    }

    protected override IEnumerator CoLoadThumbnail(string InThumbnailName)
    {
        // Yields the base coroutine so the texture exists before it is arranged and transformed.
        yield return base.CoLoadThumbnail(InThumbnailName);

        ArrangementTextureMain();
        ChangeTransform(m_ByteData, m_UniqueIndex);

        yield break;
    }
    #endregion

    void OnCoin(MailBoxData InData)
    {
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_COIN));
        string count = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_COIN), InData.nItemCount);
        SetCount(count);
        m_ThumbnailName = "coin";
        m_ThumbnailFolder = "Item";
    }

    void OnDia(MailBoxData InData)
    {
        SetLabelMainText(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DIA));
        string count = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DIA), InData.nItemCount);
        SetCount(count);
        m_ThumbnailName = "dia";
        m_ThumbnailFolder = "Item";
    }

    /// <summary>
    /// Dollar and won rewards set only the count and leave the main label unchanged.
    /// </summary>
    void OnDollar(MailBoxData InData)
    {
        string count = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DOLLAR), InData.nItemCount);
        SetCount(count);
        m_ThumbnailName = "dollar";
        m_ThumbnailFolder = "Item";
    }

    void OnWon(MailBoxData InData)
    {
        string count = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_WON), InData.nItemCount);
        SetCount(count);
        m_ThumbnailName = "won";
        m_ThumbnailFolder = "Item";
    }

    void OnItem(MailBoxData InData)
    {
        ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(InData.nItemCode);
        // An unknown item code clears both texts and keeps the previous thumbnail name and folder.
        if (data == null)
        {
            SetLabelMainText(string.Empty);
            SetCount(string.Empty);
            return;
        }

        string listName = ClassSingleton<LanguageManager>.Instance.Get(data.m_Name1Line);
        SetLabelMainText(listName);
        // 일퀘 이벤트에 유탄이 나오므로 분리해줌
        if (data.m_Group1 == (byte)ItemGroup1.SpecialItem)
        {
            //20개
            string rewardItem = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), InData.nItemCount);
            SetCount(rewardItem);
        }
        else
        {
            // Non-special items show byItemPeriod, with an hour text for daily-check mail and a
            // day text otherwise.
            if (InData.byMailType == (byte)MailBoxDefine.enMailType.DailyCheck)
            {
                //7H
                string rewardItem = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ITEM_HOUR), InData.byItemPeriod);
                SetCount(rewardItem);
            }
            else
            {
                //7DAY
                string rewardItem = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ITEM_DAY), InData.byItemPeriod);
                SetCount(rewardItem);
            }
        }

        m_ThumbnailName = data.m_ImgName;

        // Character thumbnails use a fixed folder; other items get a folder from WeaponPVManager
        // by item code.
        if (data.m_Group1 == (byte)ItemGroup1.GameCharacter)
        {
            m_ThumbnailFolder = "Character";
        }
        else
        {
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InData.nItemCode);
        }
    }

    /// <summary>
    /// Keyed by reward type: only the Item type looks the code up in the table, and every other
    /// type, coins included, uses the 0.6 coin scale with identity rotation.
    /// </summary>
    protected override void ChangeTransform(byte InItemType, int InItemCode)
    {
        if (null != m_TextureMain)
        {
            if (InItemType == (byte)ItemDefine.enItemType.Item)
            {
                ItemTableData desc = ClassSingleton<ItemManager>.Instance.GetItemData(InItemCode);
                // Non-character and unknown items get the -38.53 degree tilt, with a 0.7 scale for
                // special items and 0.25 for the rest; characters stay upright at 0.79.
                if (desc == null || desc.m_Group1 != (byte)ItemGroup1.GameCharacter)
                {
                    // 유탄일 경우 스케일 조정
                    if (desc != null && desc.m_Group1 == (byte)ItemGroup1.SpecialItem)
                    {
                        m_TextureMain.transform.localScale = c_GrenadeScale;
                    }
                    else
                    {
                        m_TextureMain.transform.localScale = c_ItemScale;
                    }
                    m_TextureMain.transform.localRotation = c_qItem;
                }
                else
                {
                    m_TextureMain.transform.localRotation = Quaternion.identity;
                    m_TextureMain.transform.localScale = c_CharacterScale;
                }
            }
            else
            {
                m_TextureMain.transform.localRotation = c_qCoin;
                m_TextureMain.transform.localScale = c_CoinScale;
            }
        }
    }
}
