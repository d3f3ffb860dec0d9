/*
 * Fills one gacha result card with a weapon picture, a title built from the item name and the
 * rental days, per-stat labels and an extension notice.
 */
using UnityEngine;

public class GachaCard : MonoBehaviour {

    [SerializeField] private UITexture m_WeaponTexture;
    [SerializeField] private UILabel m_WeaponName;
    [SerializeField] private UILabel[] m_WeaponStatus;
    [SerializeField] private UILabel m_ExtendNoti;

	void OnDestroy()
	{
        m_WeaponTexture = null;
        m_WeaponName = null;
        m_WeaponStatus = null;
        m_ExtendNoti = null;
	}

    public void Set(ItemTableData data, byte period, Texture weaponTexture)
    {
        // Nothing is updated when either the data or the texture is null, so the card keeps its
        // previous contents.
        if (data == null || null == weaponTexture)
        {
            return;
        }

        // 무기 사진
        m_WeaponTexture.mainTexture = weaponTexture;

        // 무기 사진이름 
        string itemName = string.Format(LanguageManager.Instance.Get(ETextCode.CF2_SHOP_GACHA_TITLE),
                                        LanguageManager.Instance.Get(data.m_Name1Line),
                                        string.Format(LanguageManager.Instance.Get(ETextCode.CF1_SHOP_ITEM_ADD_DAY), period));
        m_WeaponName.text = itemName;
        
        //무기 스텟 
        WeaponPVData pv = WeaponPVManager.Instance.GetWeaponPVData(data.m_ItemCode);

        // Each label index is cast to WeaponStatusUI, so the order of the label array must follow
        // that enum.
        for (int i = 0; i < m_WeaponStatus.Length; ++i)
        {
            m_WeaponStatus[i].text = Util.GetWeaponStatus(pv, (WeaponStatusUI)i);
        }

        //연장 문구
        if (data.m_IsExtend == true)
        {
            // Extendable items show no notice; all other items show the extension message.
            m_ExtendNoti.text = "";
        }
        else
        {
            m_ExtendNoti.text = LanguageManager.Instance.Get(ETextCode.CM_SHOP_GACHA_RESULT_EXTEND);
        }
    }
}
