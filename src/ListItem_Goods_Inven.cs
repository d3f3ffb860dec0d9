/*
 * Shows how many period items of one kind are held and lets the player use one after confirming.
 * Set hides the content when no period record is given. Otherwise it stores the callback, writes
 * the count and an amount, unlimited or added-days label, and enables the use button. OnUse
 * confirms through the message box, and its callback CallbackUse passes the stored record to the
 * use callback.
 */
using System;
using UnityEngine;

public class ListItem_Goods_Inven : MonoBehaviour
{
    //----------------------------------------------------------------------------------------------
    // Inspector
    //----------------------------------------------------------------------------------------------
    [SerializeField]
    private UILabel m_AddDays;
    [SerializeField]
    private UILabel m_Count;
    [SerializeField]
    private UIButton m_BtnUse;
    [SerializeField]
    private GameObject m_Content;

    private PeriodItemDB m_PeriodDB;
    private ItemTableData m_Data;
    private Action<PeriodItemDB> m_UseFunc;

    void OnDestroy()
    {
        m_AddDays = null;
        m_Count = null;
        m_BtnUse = null;
        m_Content = null;

        m_PeriodDB = null;
        m_UseFunc = null;
    }

    public void Set(PeriodItemDB periodDB, ItemTableData data, Action<PeriodItemDB> useFunc)
    {
        m_Data = data;
        m_PeriodDB = periodDB;

        // A null record hides the content and returns before the callback, labels and button are
        // touched.
        if (null == m_PeriodDB)
        {
            m_Content.SetActive(false);
            return;
        }

        m_Content.SetActive(true);
        m_UseFunc = useFunc;
        m_Count.text = m_PeriodDB.m_Count.ToString();
        // The throwable check comes first, so a throwable item shows its amount even if its data
        // is marked infinite.
        if (data.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_SHOP_ITEM_AMOUNT_NOTI), m_PeriodDB.m_Count);
        }
        else if (data.m_IsInfinity)
        {
            m_AddDays.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_INFI);
        }
        else
        {
            m_AddDays.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_LISTITEM_ADDDAY), m_PeriodDB.m_byPeriod);
        }

        m_BtnUse.isEnabled = true;
    }

    public void OnUse()
    {
        // The use request is dropped when no callback was stored or the held count is below 1, for
        // example a count of 0.
        if (null == m_UseFunc || 1 > m_PeriodDB.m_Count)
        {
            return;
        }

        string strResult = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_POPUP_INVEN_USE_PERIOD),
            ClassSingleton<LanguageManager>.Instance.Get(m_Data.m_Name1Line),
            m_PeriodDB.m_byPeriod);

        Messagebox.Instance.Show(strResult, CallbackUse);
    }

    private void CallbackUse()
    {
        m_UseFunc(m_PeriodDB);
    }
}
