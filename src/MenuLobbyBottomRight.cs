/*
 * Lobby panel holding the advertisement button. The button is hidden when the panel is enabled
 * unless the shop is open. It is then shown or hidden again when an UPDATE_ADVERTISE event for the
 * lobby placement arrives.
 */
using UnityEngine;

public class MenuLobbyBottomRight : UIBase
{
    [SerializeField]
    private GameObject      m_AdBtnObj  = null;

    private AdvertiseInfo m_AdvertiseInfo = null;


    // Use this for initialization
    void Awake()
    {
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
        ClassSingleton<EventController>.Instance.AddEventListener(EEventType.UPDATE_ADVERTISE, UpdateAdvertise);
    }

    void OnDestroy()
    {
        ClassSingleton<EventController>.Instance.DeleteEventListener(EEventType.UPDATE_ADVERTISE, UpdateAdvertise);
        m_AdvertiseInfo = null;
    }

    void OnEnable()
    {
        // 상점이 열려 있으면 그대로 둔다 (상점에서 갖고 있으므로)
        if ((bool)UIManager.Instance.GetShopTop() && UIManager.Instance.GetShopTop().IsVisible())
        {
            return;
        }

        if (null != m_AdBtnObj)
            m_AdBtnObj.SetActive(false);
    }

    /// <summary>업데이트 광고</summary>
    /// <param name="InData">광고</param>
    void UpdateAdvertise(object InData)
    {
        if (null == InData || null == m_AdBtnObj)
            return;

        if (!(InData is AdvertisementMgr.ADPlacementID))
            return;

        AdvertisementMgr.ADPlacementID adType = (AdvertisementMgr.ADPlacementID)InData;

        if (AdvertisementMgr.ADPlacementID.lobbyAD != adType)
            return;

        AdvertiseDB adBannerDetail = ClassSingleton<AdvertisementMgr>.Instance.GetAdvertisement(adType);
        if (null == adBannerDetail)
            return;

        if (null == m_AdvertiseInfo)
        {
            m_AdvertiseInfo = m_AdBtnObj.GetComponent<AdvertiseInfo>();
        }

        if (null == m_AdvertiseInfo)
            return;

        m_AdBtnObj.SetActive(adBannerDetail.m_isActivate);

        if (!adBannerDetail.m_isActivate)
            return;

        m_AdvertiseInfo.SetData(adBannerDetail);
    }
}
