/*
 * Collects shared settings and helpers used across scenes. A lazily created singleton holds the
 * screen scale rates and the default weapon and model indices, while most other members are static
 * lookups. The static converters translate between the client's GameType, WeaponType and
 * EquipmentType enums and the ShareType enums, and turn room states, device types and durations
 * into localized text through LanguageManager. The remaining members return fixed values such as
 * player collider sizes, respawn time, chat color tags and sensitivity steps.
 */
using System;
using UnityEngine;
using System.Security;

//----------------------------------------------------------------------------------------------
//  설명    : 프로젝트 전반에서 서로 다른 씬이나 함수에 걸쳐 공통적으로 사용됨직한 함수나
//            변수를 정의.
//----------------------------------------------------------------------------------------------
public class GlobalValue
{
    //기본무기 정보
    private int[] m_DefaultWeaponIndex = { 19, 27, 17, 4 };
    private int[] m_DefaultModelIndex = { 5, 6};

    private static GlobalValue m_Instance = null;
    
    // 캐릭터 서있는 상태
    private static Vector3 m_PlayerHeightStand = new Vector3(0.7f, 1.8f, 0.7f); 
    // 캐릭터 웅크린 상태
    private static Vector3 m_PlayerHeightCrouch = new Vector3(0.7f, 0.8f, 0.7f);
    // 캐릭터 센터(높이)
    private static Vector3 m_PlayerCenterCrouch = new Vector3(0.0f, -0.5f, 0.0f);

    /// <summary>
    /// Screen width divided by the 1280 reference width, set once by Init when the singleton is
    /// first created; a 1920-pixel-wide screen gives 1.5. A later resolution change leaves it as it
    /// is unless a caller sets it.
    /// </summary>
    public float ScreenWidthRate
    {
        get;
        set;
    }
    /// <summary>
    /// Screen height divided by 720, set at the same moment as ScreenWidthRate; a 1080-pixel-high
    /// screen gives 1.5.
    /// </summary>
    public float ScreenHeightRate
    {
        get;
        set;
    }

    public GlobalValue()
    {
    }

    /// <summary>
    /// Builds the single instance on first access and runs Init on it before returning, so the
    /// screen rates are filled before any caller can read them.
    /// </summary>
    public static GlobalValue Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GlobalValue();
                if (m_Instance == null)
                {
                    Logger.onError("failed to new GlobalValue");
                    return m_Instance;
                }

                m_Instance.Init();
            }

            return m_Instance;
        }
    }
    void  Init()
    {
        // Width is scaled against 1280 and height against 720.
        ScreenWidthRate = Screen.width / (1280.0f);
        ScreenHeightRate = Screen.height / 720.0f;
    }

    #region GetDeviceType
    public DeviceType GetDeviceType()
    {
        return SystemInfo.deviceType;
    }

    /// <summary>
    /// True only for DeviceType.Handheld; TouchObject.OnUpdate does nothing unless this returns
    /// true.
    /// </summary>
    public bool IsMobile()
    {
        return (DeviceType.Handheld == SystemInfo.deviceType );
    }
    #endregion

    #region GetGameType
    /// <summary>
    /// Matches case-insensitively by lowering both the input and each enum name while walking
    /// values 0 up to LAST, so it relies on GameType values being contiguous from zero. It returns
    /// GameType.LAST when nothing matches, and a null input throws on ToLower.
    /// </summary>
    public static GameType GetGameTypeFromString( string InType )
    {
        for (int i = 0; i < (int)GameType.LAST; ++i)
        {
            if (((GameType)i).ToString().ToLower() == InType.ToLower())
                return (GameType)i;
        }
        return GameType.LAST;
    }

    /// <summary>
    /// Maps the four playable game types to server match types, and LAST or any other value to
    /// E_NONE. GetGameTypeByMatchType reverses the mapping, sending E_NONE and unknown values to
    /// LAST.
    /// </summary>
    public static ShareType.E_MATCH_TYPE GetMatchTypeByGameType( GameType InGameType )
    {
        switch (InGameType)
        {
            case GameType.Single: return ShareType.E_MATCH_TYPE.E_SINGLE;
            case GameType.DeathMatch:   return ShareType.E_MATCH_TYPE.E_DEATH_MATCH;
            case GameType.RoundMatch:   return ShareType.E_MATCH_TYPE.E_ROUND_MATCH;
            case GameType.ZombieAttack: return ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK;
            default:                                return ShareType.E_MATCH_TYPE.E_NONE;
        }
    }

    public static GameType GetGameTypeByMatchType(ShareType.E_MATCH_TYPE InMatchType)
    {
        switch (InMatchType)
        {
            case ShareType.E_MATCH_TYPE.E_SINGLE: return GameType.Single;
            case ShareType.E_MATCH_TYPE.E_DEATH_MATCH:   return GameType.DeathMatch;
            case ShareType.E_MATCH_TYPE.E_ROUND_MATCH:   return GameType.RoundMatch;
            case ShareType.E_MATCH_TYPE.E_ZOMBIE_ATTACK: return GameType.ZombieAttack;
            default:                                         return GameType.LAST;
        }
    }
    #endregion

    #region GetWeaponType
    /// <summary>
    /// Uses the same case-insensitive scan as GetGameTypeFromString, but a null or empty name skips
    /// the scan. In that case, or when no name matches, it logs an error containing the input and
    /// returns WeaponType.LAST.
    /// </summary>
    public static WeaponType GetWeaponTypeBySpelling(string InWeaponType)
    {
        if (false == string.IsNullOrEmpty(InWeaponType))
        {
            int nLast = (int)WeaponType.LAST;
            for (int i = 0; i < nLast; ++i)
            {
                if (InWeaponType.ToLower() == ((WeaponType)i).ToString().ToLower())
                    return (WeaponType)i;
            }
        }

        Logger.onError("[GlobalValue] GetWeaponTypeBySpelling." + InWeaponType + ".none");
        return WeaponType.LAST;
    }

    /// <summary>
    /// Attaches the WeaponPV component for the given weapon type and returns it. It returns null
    /// and adds nothing when the object is null, when it already carries any WeaponPVBase (tested
    /// through Unity's object-to-bool conversion), or when the type has no branch here, such as
    /// LAST.
    /// </summary>
    public static WeaponPVBase AddWeaponPVScript(GameObject InGO, WeaponType InWeaponType)
    {
        if (null == InGO) return null;
        if (true == InGO.GetComponent<WeaponPVBase>()) return null;

        if (WeaponType.assult == InWeaponType) { return InGO.AddComponent<WeaponPVAssault>(); }
        if (WeaponType.pistol == InWeaponType) { return InGO.AddComponent<WeaponPVPistol>(); }
        if (WeaponType.sniper == InWeaponType) { return InGO.AddComponent<WeaponPVSniper>(); }
        if (WeaponType.melee == InWeaponType) { return InGO.AddComponent<WeaponPVMelee>(); }
        if (WeaponType.grenade == InWeaponType) { return InGO.AddComponent<WeaponPVGrenade>(); }
        if (WeaponType.shotgun == InWeaponType) { return InGO.AddComponent<WeaponPVShotgun>(); }
        if (WeaponType.autosniper == InWeaponType) { return InGO.AddComponent<WeaponPVAutoSniper>(); }
        if (WeaponType.crossbow == InWeaponType) { return InGO.AddComponent<WeaponPVCrossbow>(); }
        if (WeaponType.autoshotgun == InWeaponType) { return InGO.AddComponent<WeaponPVAutoShotgun>(); }

        return null;
    }

    /// <summary>
    /// Only pistol, melee and grenade get their own slot; every other weapon type, LAST included,
    /// counts as Primary.
    /// </summary>
    public static EquipmentType GetEquipmentTypeByWeaponType(WeaponType InWeaponType)
    {
        switch (InWeaponType)
        {
            case WeaponType.pistol: return EquipmentType.Secondary;
            case WeaponType.melee: return EquipmentType.Melee;
            case WeaponType.grenade: return EquipmentType.Throw;
            default: return EquipmentType.Primary;
        }
    }
    #endregion

    #region Resurrection - 리스폰
    /// <summary>
    /// Returns the field array itself, not a copy, so a caller that writes into it changes the
    /// defaults seen by every later caller. GetDefaultModelIndex behaves the same way.
    /// </summary>
    public int[] GetDefaultWeaponIndex()
    {
        return m_DefaultWeaponIndex;
    }

    public int[] GetDefaultModelIndex()
    {
        return m_DefaultModelIndex;
    }

    public static float GetBaseResurrectionTime()
    {
        return 7.0f;
    }
    #endregion

    #region 로컬 캐릭터 높이
    // 캐릭터 서있는 상태
    public static Vector3 GetPlayerHeightStand() { return m_PlayerHeightStand; }
    // 캐릭터 웅크린 상태
    public static Vector3 GetPlayerHeightCrouch() { return m_PlayerHeightCrouch; }
    // 캐릭터 센터(높이)
    public static Vector3 GetPlayerCenterCrouch() { return m_PlayerCenterCrouch; }
    #endregion

    #region 플랫폼 (모바일, PC)
    /// <summary>
    /// Always reports Google Play. As a result InAppManager.Init registers products under the
    /// Google Play store name, and its App Store restore paths return early.
    /// </summary>
    public ShareType.E_MARKET_TYPE GetMarketType()
    {
        return ShareType.E_MARKET_TYPE.E_GOOGLE_PLAY;
    }

    public ShareType.E_DEVICE_TYPE GetOsType()
    {
        return ShareType.E_DEVICE_TYPE.E_MOBILE;
    }
    #endregion

    #region 광고 라이브 id
    public string GetAdvertiseID( )
    {
        return "<ADVERTISE_APP_ID>";
    }
    #endregion

    #region 플레이어 상태
    /// <summary>
    /// Looks up the localized label for each room player state; any state not listed falls through
    /// to the CN_WAITROOM_STATE_NONE text.
    /// </summary>
    public string GetRoomPlayerState(ShareType.E_ROOM_PLAYER_STATE InState)
    {
        switch (InState)
        {
            case ShareType.E_ROOM_PLAYER_STATE.E_WAIT:              return ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_STATE_WAIT );
            case ShareType.E_ROOM_PLAYER_STATE.E_READY:             return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_READY);
            case ShareType.E_ROOM_PLAYER_STATE.E_LOADING:           return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_LOADING);
            case ShareType.E_ROOM_PLAYER_STATE.E_LOADING_COMPLETE:  return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_LOADING_COMPLETE );
            case ShareType.E_ROOM_PLAYER_STATE.E_BATTLE:            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_BATTLE);
            case ShareType.E_ROOM_PLAYER_STATE.E_RECORD:            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_RECORD);
            case ShareType.E_ROOM_PLAYER_STATE.E_RESULT:            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_RESULT);
        }
        return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_STATE_NONE);
    }
    #endregion

    #region 장비
    /// <summary>
    /// Converts a weapon order from 0 to 3 into an equipment slot. Together with
    /// GetEquipmentTypeByShareType this gives 0 Primary, 1 Secondary, 2 Melee and 3 Throw. Any
    /// other order yields E_SLOT_MAX, which that method turns into EquipmentType.LAST.
    /// </summary>
    public static ShareType.E_EQUIP_TYPE GetShareTypeEquipType( int InWeaponOrder )
    {
        switch (InWeaponOrder)
        {
            case 0: return ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON;
            case 1: return ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON;
            case 2: return ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE;
            case 3: return ShareType.E_EQUIP_TYPE.E_SLOT_THROW;
        }
        return ShareType.E_EQUIP_TYPE.E_SLOT_MAX;
    }

    public static EquipmentType GetEquipmentTypeByShareType( ShareType.E_EQUIP_TYPE InType )
    {
        switch (InType)
        {
            case ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON: return EquipmentType.Primary;
            case ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON: return EquipmentType.Secondary;
            case ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE: return EquipmentType.Melee;
            case ShareType.E_EQUIP_TYPE.E_SLOT_THROW: return EquipmentType.Throw;
        }
        return EquipmentType.LAST;
    }
    #endregion

    #region 캐릭터 (닉네임)
    public static string GetMyNicknameColorText()
    {
        return "[94FF94]";
    }

    /// <summary>
    /// Class values below 1 are raised to 1, and then the class minus one is zero-padded to two
    /// digits. Class 0 or 1 gives usergrade_00, and class 12 gives usergrade_11.
    /// </summary>
    public static string GetSpriteGradeByClass(byte InClass)
    {
        if (1 > InClass) InClass = 1;
        return string.Format("usergrade_{0:D02}", InClass - 1);
    }
    #endregion

    #region 현재시간
    /// <summary>
    /// Builds a number by joining the current local year, month, day, hour, minute and second in
    /// their plain ToString forms, with no padding, and then parsing the joined text as a long.
    /// </summary>
    public static long GetNow()
    {
        string strNow = DateTime.Now.Year.ToString() +
            DateTime.Now.Month.ToString() +
            DateTime.Now.Day.ToString() +
            DateTime.Now.Hour.ToString() +
            DateTime.Now.Minute.ToString() +
            DateTime.Now.Second.ToString();

        return long.Parse( strNow );
    }

    public static string GetNowHHMM()
    {
        // "인앱 공지 상단시계 수정" - 시, 분만 노출되도록
        return string.Format("{0:D02}:{1:D02}", DateTime.Now.Hour, DateTime.Now.Minute);
    }
    #endregion

    #region (닉네임) Length
    public static int GetNicknameLength( )
    {
        return 15;
    }
    #endregion

    #region 레벨 문자열 (Lv.x)
    public static string GetStringLevel(int InLevel)
    {
        return string.Format("Lv.{0}", InLevel);
    }
    #endregion

    #region 플랫폼 문자열 ("PC", "MOBILE")
    /// <summary>
    /// Compares the byte with the ShareType device values: mobile and PC each get a localized
    /// label, and any other value gives an empty string.
    /// </summary>
    public static string GetPlatformString(byte InDeviceType)
    {
        if (InDeviceType == (byte)ShareType.E_DEVICE_TYPE.E_MOBILE)
            return ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CN_WAITROOM_PLATFORM_MOBILE );
        else if (InDeviceType == (byte)ShareType.E_DEVICE_TYPE.E_PC)
            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_WAITROOM_PLATFORM_PC);
        return string.Empty;
    }
    #endregion

    #region ChattingColor
    public static string GetChattingColorTime()
    {
        return "[958a8a]";
    }
    public static string GetChattingColorSystem_Item()
    {
        return "[e2e200]";
    }
    public static string GetChattingColorSystem_Notice()
    {
        return "[FF2424]";
    }
    public static string GetChattingColorChannel()
    {
        return "[cdcfd8]";
    }
    public static string GetChattingColorClan()
    {
        return "[e19a01]";
    }
    public static string GetChattingColorWhisper()
    {
        return "[a840d9]";
    }
    public static string GetChattingColorRoom(TeamType InTeamType)
    {
        if (InTeamType == TeamType.red)
            return "[d8374e]";
        else if (InTeamType == TeamType.blue)
            return "[3770d8]";
        else
            return "[FFFFFF]";
    }
    /// <summary>
    /// Picks the tag for a chat tab. Room chat depends on the team, and tabs without a case here
    /// fall back to [FFFFFF], so this switch never returns the system notice tag.
    /// </summary>
    public static string GetChattingColor(ChatTab InType, TeamType InTeamType)
    {
        switch (InType)
        {
            case ChatTab.Channel: return GetChattingColorChannel();
            case ChatTab.Clan: return GetChattingColorClan();
            case ChatTab.Room: return GetChattingColorRoom(InTeamType);
            case ChatTab.Whisper: return GetChattingColorWhisper();
            case ChatTab.SystemItem: return GetChattingColorSystem_Item();
        }

        return "[FFFFFF]";
    }
    #endregion

    #region Timer (MM:SS)
    /// <summary>
    /// Splits the seconds into whole minutes and a remainder, then picks a localized format. 45
    /// gives the seconds format with 45, 90 gives the minutes-and-seconds format with 1 and 30, and
    /// 120 gives the minutes format with 2. Exactly 60 uses the seconds format with 60. Negative
    /// input truncates toward zero, so -30 gives the seconds format with -30.
    /// </summary>
    public static string GetSecondMMSS(int InSeconds)
    {
        int nMinute = InSeconds / 60;
        int nSecond = InSeconds - (nMinute * 60);

        if (0 < nMinute)
        {
            if (0 == nSecond)
            {
                if (1 < nMinute)
                    return string.Format(ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_MINUTES), nMinute);
                else
                    return string.Format(ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_SECONDS), nMinute * 60);
            }
            return string.Format(ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF2_MINUTES_SECONDS), nMinute, nSecond);
        }
        return string.Format(ClassSingleton<LanguageManager>.Instance.Get( ETextCode.CF1_SECONDS), nSecond);
    }
    #endregion

    #region Shop : Thumbnail from DBCategory
    /// <summary>
    /// Only Item maps to the Item thumbnail; Throw and every other category use Weapon.
    /// </summary>
    public static string GetThumbnailByShopDBCategory(ShopDBCategory InCategory)
    {
        switch (InCategory)
        {
            case ShopDBCategory.Throw: return "Weapon";
            case ShopDBCategory.Item: return "Item";
        }
        return "Weapon";
    }
    #endregion

    #region Blood
    public static string GetBloodString()
    {
        return "Blood15";
    }
    #endregion

    #region KakaoLink
    public static string GetNaverCafeURL()
    {
        return "https://community.example/cafe";
    }
    #endregion

    #region Setting

    /// <summary>
    /// All four sensitivity steps are one tenth of the rate, so a rate of 5 gives 0.5.
    /// </summary>
    public static float GetNormalSensiDelta( float InRate )
    {
        return 0.1f * InRate;
    }
    public static float GetMicroSensiDelta( float InRate )
    {
        return 0.1f * InRate;
    }
    public static float GetSniperSensiDelta( float InRate )
    {
        return 0.1f * InRate;
    }
    public static float GetUpDownSensiDelta( float InRate )
    {
        return 0.1f * InRate;
    }

    public static int GetMaxHealth()
    {
        return 100;
    }
    #endregion
}
