/*
 * Displays one mailbox entry: a title chosen by mail type, a reward description, the remaining
 * time, and a thumbnail whose scale and rotation depend on the reward. Set copies the mail number
 * and group type into base-class fields. It then runs a handler for the reward type, which writes
 * the description and the thumbnail name and folder, and finally loads the thumbnail and adjusts
 * its transform. Awake fills the base-class scale vectors and the tilted item rotation before
 * Init, so they are ready before any Set. A null entry clears the numbers and text and skips the
 * thumbnail.
 */
using UnityEngine;

public class ListItem_MailBoxItem : ListItemBase
{
    #region Private
    /// <summary>
    /// The coin rotation stays identity; Awake gives the item rotation a -38.53 degree Z tilt.
    /// </summary>
    Quaternion c_qCoin = Quaternion.identity;
    Quaternion c_qItem = Quaternion.identity;

    // 유탄 스케일 값이 커서 처리하기위함.
    Vector3 c_GrenadeScale = new Vector3(0.7f, 0.7f, 1);
    #endregion

    #region UI
    [SerializeField]
    UILabel m_LabelExplain = null;   //보상 설명

    [SerializeField]
    UILabel m_LabelTime = null;      //남은 시간
    #endregion            

    #region Protected
    /// <summary>
    /// Stored by Set, including a null entry, and returned by GetData.
    /// </summary>
    public MailBoxData m_MailBoxData;
    #endregion
    #region START PROCESS

    void Awake()
    {
        // These scale fields belong to the base class; they are filled here so ChangeTransform can
        // apply them.
        c_CoinScale.Set(0.6f, 0.6f, 1);
        c_ItemScale.Set(0.25f, 0.25f, 1);
        c_CharacterScale.Set(0.79f, 0.79f, 1);
        c_qItem.eulerAngles = new Vector3(0, 0, -38.53f);
        Init();
    }

    void Start()
    {
    }

    #endregion
    #region END PROCESS
    void OnDestroy()
    {
        m_LabelExplain = null;
        m_LabelTime = null;
    }
    #endregion

    #region LOGIC
    void SetData(MailBoxData InData)
    {
        m_MailBoxData = InData;
    }

    public MailBoxData GetData()
    {
        return m_MailBoxData;
    }

    public void Set(MailBoxData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);

        // m_MailBoxData 구조체에 값 셋팅
        if (InData == null)
        {
            // With no data the row keeps zeros and the generic title, and no thumbnail is loaded.
            m_LongData = 0;
            m_ByteData = 0;

            SetTitle(0);
            SetExplain(string.Empty);
        }
        else
        {
            m_LongData = InData.llMailNo;
            m_ByteData = InData.byMailGroupType;

            SetTitle(InData.byMailType);

            // Item types 2 and 6 both show as diamonds; a type outside 1 to 6 leaves the
            // description and thumbnail fields as they were.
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
            SetTime(InData.nRemainSecond);

            // LoadThumbnail uses the m_ThumbnailName and m_ThumbnailFolder that the handler above
            // has just set.
            LoadThumbnail();
            // The first argument is the mail group type, not the reward type; ChangeTransform
            // compares it with the DailyCheck mail type.
            ChangeTransform(InData.byMailGroupType, InData.nItemCode);
        }

        SetData(InData);
    }

    void OnCoin(MailBoxData InData)
    {
        // The localized format takes the count as argument 0, so a count of 500 fills {0} with
        // 500.
        string explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_GIFT_COIN), InData.nItemCount);
        SetExplain(explain);
        m_ThumbnailName = "coin";
        m_ThumbnailFolder = "Item";
    }

    void OnDia(MailBoxData InData)
    {
        string explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_GIFT_DIA), InData.nItemCount);
        SetExplain(explain);
        m_ThumbnailName = "dia";
        m_ThumbnailFolder = "Item";
    }

    void OnDollar(MailBoxData InData)
    {
        string explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_GIFT_DOLLAR), InData.nItemCount);
        SetExplain(explain);
        m_ThumbnailName = "dollar";
        m_ThumbnailFolder = "Item";
    }

    void OnWon(MailBoxData InData)
    {
        string explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MAILBOX_GIFT_WON), InData.nItemCount);
        SetExplain(explain);
        m_ThumbnailName = "won";
        m_ThumbnailFolder = "Item";
    }

    void OnItem(MailBoxData InData)
    {
        // For an unknown item code the description is cleared and the thumbnail name and folder
        // are left unchanged.
        ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(InData.nItemCode);
        if (data == null)
        {
            SetExplain(string.Empty);
            return;
        }

        string listName = ClassSingleton<LanguageManager>.Instance.Get(data.m_Name1Line);
        // 일퀘 이벤트에 유탄이 나오므로 분리해줌
        string explain = string.Empty;
        // Special-group items show the name and count; other items show the name and byItemPeriod,
        // with a text code chosen by mail type.
        if (data.m_Group1 == (byte)ItemGroup1.SpecialItem)
        {
            //name
            //20개
            explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_DAILY_EVENT_ITEM_COUNT), listName, InData.nItemCount);
        }
        else
        {
            if (InData.byMailType == (byte)MailBoxDefine.enMailType.DailyCheck)
            {
                // name
                // 7H
                explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_DAILY_EVENT_ITEM_HOUR), listName, InData.byItemPeriod);
            }
            else
            {
                //name
                //7DAY
                explain = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_DAILY_EVENT_ITEM), listName, InData.byItemPeriod);
            }
        }

        SetExplain(explain);
        m_ThumbnailName = data.m_ImgName;

        // Character thumbnails come from a fixed folder; any other item asks WeaponPVManager for a
        // folder by item code.
        if (data.m_Group1 == (byte)ItemGroup1.GameCharacter)
        {
            m_ThumbnailFolder = "Character";
        }
        else
        {
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InData.nItemCode);
        }
    }

    void SetTitle(byte InMailType)
    {
        string title = string.Empty;
        // Any mail type other than DailyCheck and Advertisement gets the generic title, including
        // the 0 passed for null data.
        switch (InMailType)
        {
            case (byte)MailBoxDefine.enMailType.DailyCheck:
                title = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_FOR_DAILY_CHECK);
                break;
            case (byte)MailBoxDefine.enMailType.Advertisement:
                title = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_FOR_AD);
                break;
            default:
                title = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_MAILBOX_FOR_JUST);
                break;
        }

        SetLabelMainText(title);
    }

    void SetExplain(string InExplain)
    {
        if (null != m_LabelExplain)
        {
            m_LabelExplain.text = InExplain;
        }
    }

    void SetTime(int InTime)
    {
        if (null != m_LabelTime)
        {
            // Util formats the remaining seconds into text; the false flag is passed through as it
            // is.
            m_LabelTime.text = Util.GetStringItemRemainTime(InTime, false);
        }
    }
    #endregion

    /// <summary>
    /// Daily-check mail uses the coin scale with identity rotation. Otherwise characters get
    /// identity rotation and the 0.79 scale, special items get the 0.7 scale with the item tilt,
    /// and everything else, including unknown codes, gets the 0.25 scale with the tilt.
    /// </summary>
    protected override void ChangeTransform(byte InMailGroupType, int InItemCode)
    {
        if (null == m_TextureMain)
        {
            return;
        }

        if (InMailGroupType == (byte)MailBoxDefine.enMailType.DailyCheck)
        {
            m_TextureMain.transform.localRotation = c_qCoin;
            m_TextureMain.transform.localScale = c_CoinScale;
        }
        else
        {
            ItemTableData desc = ClassSingleton<ItemManager>.Instance.GetItemData(InItemCode);
            // An item code missing from the table takes the plain item path.
            if (desc == null || desc.m_Group1 != (byte)ItemGroup1.GameCharacter)
            {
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
    }
}
