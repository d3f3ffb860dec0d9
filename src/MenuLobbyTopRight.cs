/*
 * Lobby panel listing the four equipped weapons in fixed slots: 0 main, 1 sub, 2 knife and 3
 * throw. All slots are rebuilt on enable and on RefreshLabel. An EQUIP_CHANGE event for a throw
 * item rebuilds slot 3 only. Disabling the panel hides the weapon and item detail popups once the
 * scene UI has loaded.
 */
using System.Collections;
using UnityEngine;

public class MenuLobbyTopRight : UIBase
{
    [SerializeField]
    private WeaponUi[] m_WeaponUi = null;

    // Use this for initialization
    void Awake()
    {
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.EQUIP_CHANGE, ChangeEquipment);
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.EQUIP_CHANGE, ChangeEquipment);
    }

    void OnEnable()
    {
        StartCoroutine(CoShowEquipWeaponUiAll());
    }

    void OnDisable()
    {
        // When the scene or its UI is not loaded, the popups are left alone.
        if (null == ClassSingleton<GameDocument>.Instance.GetScene() || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
            return;

        if (UIManager.Instance.GetPopup_WeaponDetail() && UIManager.Instance.GetPopup_WeaponDetail().IsVisible())
            UIManager.Instance.GetPopup_WeaponDetail().Hide();

        if (UIManager.Instance.GetPopup_ItemDetail() && UIManager.Instance.GetPopup_ItemDetail().IsVisible())
            UIManager.Instance.GetPopup_ItemDetail().Hide();
    }

    public override void RefreshLabel()
    {
        StartCoroutine(CoShowEquipWeaponUiAll());
    }

    /// <summary>
    /// Each slot's coroutine finishes before the next starts. WaitProgress stays shown for newbies
    /// and is hidden for everyone else.
    /// </summary>
    IEnumerator CoShowEquipWeaponUiAll()
    {
        WaitProgress.Instance.Show();

        yield return StartCoroutine(CoShowEquipWeaponUi(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON), 0));
        yield return StartCoroutine(CoShowEquipWeaponUi(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON), 1));
        yield return StartCoroutine(CoShowEquipWeaponUi(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE), 2));
        yield return StartCoroutine(CoShowEquipWeaponUi(ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW), 3));

        if (false == ClassSingleton<PracticeManager>.Instance.IsNewbie())
        {
            WaitProgress.Instance.Hide();
        }
    }

    /// <summary>
    /// Out-of-range or empty slots end at once. Otherwise the coroutine waits on whatever
    /// WeaponUi.Set returns for the slot's inventory entry.
    /// </summary>
    IEnumerator CoShowEquipWeaponUi(int InWeaponItemCode, int InEquipOrder)
    {
        if (m_WeaponUi == null || m_WeaponUi.Length <= InEquipOrder || null == m_WeaponUi[InEquipOrder])
            yield break;

        InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(InWeaponItemCode);
        yield return m_WeaponUi[InEquipOrder].Set(invenDB);
    }

    /// <summary>
    /// Uses the EquipmentType value as the slot index and returns null when that slot does not
    /// exist.
    /// </summary>
    public WeaponUi GetUiData(EquipmentType InEquipOrder)
    {
        if (m_WeaponUi == null || m_WeaponUi.Length <= (int)InEquipOrder || null == m_WeaponUi[(int)InEquipOrder])
            return null;

        return m_WeaponUi[(int)InEquipOrder];
    }

    /// <summary>
    /// Ignored while the panel is inactive, since OnEnable rebuilds every slot anyway. Only a
    /// change whose new item's m_Group1 is THROW refreshes a slot, and that slot is always 3.
    /// </summary>
    public void ChangeEquipment(object obj)
    {
        if (null == obj || false == isActiveAndEnabled)
            return;

        sEQUIP_CHANGE equipChange = (sEQUIP_CHANGE)obj;

        ItemTableData itemData = ClassSingleton<ItemManager>.Instance.GetItemData(equipChange.CurItemCode);
        if (null != itemData && (int)EItemScope.THROW == itemData.m_Group1)
        {
            int CurThrowKindItemCode = ClassSingleton<ItemManager>.Instance.GetEquipItemCode(ShareType.E_EQUIP_TYPE.E_SLOT_THROW);
            StartCoroutine(CoShowEquipWeaponUi(CurThrowKindItemCode, 3));
        }
    }
}
