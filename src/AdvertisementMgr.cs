/*
 * Keeps per-placement ad settings received from the server, plays an ad through the Unity
 * Advertisement API, and reports a completed view back to the server. SetAdvertisement fills a
 * dictionary keyed by placement type. OnAdvertisement runs as a coroutine: it looks up that entry,
 * waits until the SDK and the placement are ready, mutes sound and shows the ad. It stores the ad
 * type and the caller's value in fields before showing, so CallbackUnityADResult, which the SDK
 * invokes afterwards, can restore sound and choose the server request. Only one pending ad is
 * tracked, and a new call overwrites the stored type and value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using Nettention.Proud;

public class AdvertisementMgr : ClassSingleton<AdvertisementMgr>
{
    public enum ADPlacementID : byte
    {
        lobbyAD = 1,
        gameResultAD = 2,
        shopAD = 3,
    }

    /// <summary>
    /// Ad settings keyed by the placement type as an int; an entry is created the first time a type
    /// arrives and is then updated in place.
    /// </summary>
    Dictionary<int, AdvertiseDB> _ADs = new Dictionary<int, AdvertiseDB>();
    
    ADPlacementID m_CurADType;
    /// <summary>
    /// Boxed argument for the reward request. Its runtime type must match the placement (byte for
    /// lobbyAD, int for shopAD), or the finished callback logs an error instead of sending.
    /// </summary>
    object m_CurValue = null;
    

    protected override void Awake()
    {
        // Initializes the SDK once, on supported platforms only, and only when the configured ID
        // is not empty.
        if (IsInit() == false && Advertisement.isSupported && string.IsNullOrEmpty(GlobalValue.Instance.GetAdvertiseID()) == false)
        {
            Advertisement.Initialize(GlobalValue.Instance.GetAdvertiseID());
        }
    }

    protected override void OnDestroy()
    {
        Util.DestroyDictionary(ref _ADs);
        m_CurValue = null;
    }

    public bool IsInit()
    {
        return Advertisement.isInitialized;
    }

    public void SetAdvertisement(FastArray<ShareType.S_AD_INFO> ItemList)
    {
        if (null == ItemList)
            return;

        for (int i = 0; i < ItemList.Count; ++i)
        {
            ShareType.S_AD_INFO info = ItemList[i];
            // Types below lobbyAD, that is 0, are ignored.
            if (info.byType >= (byte)ADPlacementID.lobbyAD)
            {
                AdvertiseDB adInfo;
                int type = (int)info.byType;
                if (_ADs.TryGetValue(type, out adInfo) == false)
                {
                    adInfo = new AdvertiseDB();
                    _ADs.Add(type, adInfo);
                    adInfo.m_ADType = info.byType;
                    // The placement name used with IsReady and Show is the enum name, so byType 2
                    // becomes "gameResultAD". A type with no enum member becomes its number as
                    // text, so byType 7 becomes "7".
                    adInfo.m_ADName = ((ADPlacementID)info.byType).ToString();
                }

                adInfo.m_isActivate = info.bActivate;
                adInfo.m_ItemType = info.byItemType;
                adInfo.m_ItemCode = info.nItemCode;
                adInfo.m_ItemPeriod = info.byItemPeriod;
                adInfo.m_ItemCount = info.nItemCount;

                // Raises UPDATE_ADVERTISE once for each updated entry, passing its placement type,
                // so listeners hear about changed placements one at a time.
                ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.UPDATE_ADVERTISE, (ADPlacementID)info.byType);
            }
        }
    }

    /// <summary>
    /// 광고 정보가 보관된 딕셔너리에서 해당 광고타입의 광고정보를 가져온다.
    /// </summary>
    /// <param name="type">가져올 광고 정보의 타입</param>
    /// <returns>AdvertiseDB.cs</returns>
    public AdvertiseDB GetAdvertisement(ADPlacementID type)
    {
        AdvertiseDB ad = null;
        _ADs.TryGetValue((int)type, out ad);
        return ad;
    }

    public IEnumerator OnAdvertisement(ADPlacementID adType, object value)
    {
        // Stored before any early exit so the result callback sees the latest request.
        m_CurADType = adType;
        m_CurValue = value;

        AdvertiseDB ad = GetAdvertisement(adType);

        // An unknown or deactivated placement ends the coroutine without showing the wait
        // indicator or the ad.
        if (ad == null || ad.m_isActivate == false)
        {
            yield break;
        }

        WaitProgress.Instance.Show();

        if (Advertisement.IsReady(ad.m_ADName) == false)
        {
            Logger.on("[UNITYAD] Ready false!");

            // This waits on initialization and on the named placement.
            while (false == Advertisement.isInitialized || Advertisement.IsReady(ad.m_ADName) == false)
            {
                yield return true;
            }
        }
        Logger.on("[UNITYAD] Ready!");

        ShowOptions options = new ShowOptions();
        options.resultCallback = CallbackUnityADResult;

        //////////////////////////////////////////////
        OptionData.Instance.SetPlayBGMSound(false);
        OptionData.Instance.SetPlayFXSound(false);
        Advertisement.Show(ad.m_ADName, options);
    }

    public void CallbackUnityADResult(ShowResult result)
    {
        // Restores both sound channels from PlayerPrefs whatever the result, defaulting to on (1)
        // when nothing was saved.
        OptionData.Instance.SetPlayBGMSound(System.Convert.ToBoolean(PlayerPrefs.GetInt(PlayerPrefsProp.PlayBGMSound, 1)));
        OptionData.Instance.SetPlayFXSound(System.Convert.ToBoolean(PlayerPrefs.GetInt(PlayerPrefsProp.PlayFXSound, 1)));

        switch (result)
        {
            case ShowResult.Finished:
                // The check tests the boxed type. OnAdvertisement(lobbyAD, 3) passes an int, fails
                // the byte test and reaches the error log; the caller must pass (byte)3.
                if (m_CurADType == ADPlacementID.lobbyAD && m_CurValue is byte)
                {
                    NetworkClient.Instance.GetProxy().WatchAD(HostID.HostID_Server, RmiContext.SecureReliableSend, (byte)m_CurValue);
                }
                else if (m_CurADType == ADPlacementID.shopAD && m_CurValue is int)
                {
                    NetworkClient.Instance.GetProxy().WatchShopAD(HostID.HostID_Server, RmiContext.SecureReliableSend, (int)m_CurValue);
                }
                else if (m_CurADType == ADPlacementID.gameResultAD)
                {
                    // The game result reward carries no value, so m_CurValue is not read here.
                    NetworkClient.Instance.GetProxy().WatchResultAD(HostID.HostID_Server, RmiContext.SecureReliableSend);
                }
                else
                {
                    Logger.onError(string.Format("[CallbackUnityADResult] result error type: {0}, value: {1}", m_CurADType, m_CurValue));
                }
                break;
            case ShowResult.Skipped:
                WaitProgress.Instance.Hide();
                // Skipped and Failed close the wait indicator and show the ad-failure text, with
                // code 101 for Skipped and 102 for Failed.
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ADVERTISE_FAILED), 101), null);
                break;
            case ShowResult.Failed:
                WaitProgress.Instance.Hide();
                Messagebox.Instance.Show(string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_ADVERTISE_FAILED), 102), null);
                break;
            default:
                break;
        }
    }
}
