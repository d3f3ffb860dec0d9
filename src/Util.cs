/*
 * Static helpers used across game code: releasing arrays, lists, dictionaries and queues, and a
 * Korean suffix picker built on a test of a string's last character. Further helpers cover gizmo
 * drawing, NGUI widget sizing, progress and ratio labels, coroutine atlas loading, time and cost
 * text, weapon stat display, and saving and reading back a five-value UI setting in PlayerPrefs.
 * Many helpers return early on null or empty input. The text helpers pull localized strings from
 * the LanguageManager singleton. CoApplyAtlas has to be started as a coroutine so its bundle loads
 * finish before sprites are assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Util
{
    /// <summary>
    /// Sets every slot to default(T), then nulls the caller's variable through ref; the elements
    /// are only dropped from this array, not destroyed.
    /// </summary>
    public static void DestroyArray<T>(ref T[] array)
    {
        if (array == null)
            return;

        for (int i = 0; i < array.Length; ++i)
        {
            array[i] = default(T);
        }

        array = null;
    }

    /// <summary>
    /// Calls DestroyImmediate on each element and nulls its slot, but keeps the array itself, so
    /// the caller still holds an array of the same length filled with nulls.
    /// </summary>
    public static void ClearArrayImmediate<T>(ref T[] array) where T : UnityEngine.Object
    {
        if (array == null)
            return;

        for (int i = 0; i < array.Length; ++i)
        {
            UnityEngine.Object.DestroyImmediate(array[i]);
            array[i] = null;
        }
    }

    /// <summary>
    /// Sets every element to default, empties the list and nulls the caller's reference; nothing is
    /// destroyed.
    /// </summary>
    public static void DestroyList<T>(ref List<T> list)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            list[i] = default(T);
        }

        list.Clear();
        list = null;
    }

    /// <summary>
    /// Destroys each element immediately, then nulls its slot and clears the list. Unlike
    /// DestroyList, the caller's reference stays valid and ends up as an empty list.
    /// </summary>
    public static void ClearListImmediate<T>(ref List<T> list) where T : UnityEngine.Object
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            UnityEngine.Object.DestroyImmediate(list[i]);
            list[i] = null;
        }

        list.Clear();
    }

    /// <summary>
    /// Empties the dictionary and nulls the caller's variable; keys and values are dropped, not
    /// destroyed.
    /// </summary>
    public static void DestroyDictionary<T1, T2>(ref Dictionary<T1, T2> dictionary)
    {
        if (dictionary == null)
            return;

        dictionary.Clear();

        dictionary = null;
    }

    /// <summary>
    /// Destroys every value immediately, then clears the dictionary but keeps the dictionary
    /// object. Keys are never destroyed, and only T2 is constrained to UnityEngine.Object.
    /// </summary>
    public static void ClearDictionaryImmediate<T1, T2>(ref Dictionary<T1, T2> dictionary) where T2 : UnityEngine.Object
    {
        if (dictionary == null)
            return;

        foreach (T2 obj in dictionary.Values)
        {
            UnityEngine.Object.DestroyImmediate(obj);
        }

        dictionary.Clear();
    }

    /// <summary>
    /// Empties the queue and nulls the caller's reference.
    /// </summary>
    public static void DestroyQueue<T>(ref Queue<T> queue)
    {
        if (queue == null)
            return;

        queue.Clear();

        queue = null;
    }

    public static void AssertSealedOverrideMethod(Type derivedType, string methodName, Type baseTypeForNonSealed)
    {

    }

    /// <summary>
    /// Takes the last character of InText and writes its UTF-16 code as four hex digits. It parses
    /// those digits back to an int and measures the offset from hex AC00. Returns false for null or
    /// empty text and for codes below that base; otherwise returns true unless the offset is a
    /// multiple of 28. Example: code 0xAC1C gives offset 28, and 28 % 28 = 0, so false; code 0xAC01
    /// gives offset 1, so true.
    /// </summary>
    public static bool HasBottom(string InText)
    {
        if (string.IsNullOrEmpty(InText))
            return false;

        string BasisStr = "AC00";
        int BasisX16 = GetX16(BasisStr);

        string EndStr = InText.Substring(InText.Length - 1, 1);
            
        System.Text.Encoding BigUni = System.Text.Encoding.BigEndianUnicode;
        // BigEndianUnicode puts the high byte first, so the two bytes printed with X2 read as the
        // code in normal hex order, for example bytes AC and 01 become AC01.
        byte[] EndByteArr = BigUni.GetBytes(EndStr);
            
        string EndX16 = string.Empty;
        for (int i = 0; i < EndByteArr.Length; ++i)
            EndX16 += string.Format("{0:X2}", EndByteArr[i]);

        int iEndX16 = GetX16(EndX16);
        if (BasisX16 > iEndX16)
            return false;
            
        int Value = (iEndX16 - BasisX16) % 28;
        return 0 != Value;
    }

    /// <summary>
    /// Parses a hex string with no prefix; int.Parse throws on non-hex text, and both callers in
    /// this class pass formatted hex digits.
    /// </summary>
    static int GetX16(string InNumber)
    {
        return int.Parse(InNumber, System.Globalization.NumberStyles.HexNumber);
    }

    /// <summary>
    /// Appends one of two localized suffixes only when the current language is Korean; for any
    /// other language the text comes back unchanged. The EUL text is chosen when HasBottom is true,
    /// and the LEUL text otherwise, including for empty input.
    /// </summary>
    public static string AddEULLEUL(string InText)
    {
        string retStr = InText;

        if (ETranslatedLanguage.E_KOREA == ClassSingleton<LanguageManager>.Instance.GetLanguageType())
        {
            bool IsExistedBottom = HasBottom(InText);

            string suffixStr = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_HANGUL_LEUL);
            if (IsExistedBottom)
                suffixStr = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_HANGUL_EUL);

            retStr = InText + suffixStr;
        }

        return retStr;
    }

    /// <summary>
    /// Draws a solid cube of InSize centered at pos in the given color; like the arrow helper, it
    /// only draws when called from a gizmo callback such as OnDrawGizmos.
    /// </summary>
    public static void GizmoDrawBox(Vector3 pos, Color color, Vector3 InSize)
    {
        Gizmos.color = color;
        Gizmos.DrawCube(pos, InSize);
    }

    /// <summary>
    /// Draws a ray from pos to pos + direction, then two head strokes from the tip, each
    /// arrowHeadLength long. The strokes take the direction's facing and turn its forward axis by
    /// 180 plus or minus arrowHeadAngle about its up axis. They therefore point back toward pos,
    /// spread 20 degrees to each side by default.
    /// </summary>
    public static void GizmoDrawArrow(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        // A zero-length direction returns before LookRotation, which would have no facing to build
        // from a zero vector.
        if (0.0f >= direction.magnitude)
            return;

        Gizmos.color = color;
        Gizmos.DrawRay(pos, direction);

        Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

        Gizmos.DrawRay(pos + direction, right * arrowHeadLength);
        Gizmos.DrawRay(pos + direction, left * arrowHeadLength);
    }

    /// <summary>
    /// Looks only on obj itself, not its children, and returns null when obj is null or has no
    /// UIPanel.
    /// </summary>
    public static UIPanel GetUIPanel(GameObject obj)
    {
        if (null == obj || null == obj.GetComponent<UIPanel>())
            return null;

        return obj.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Returns the first UISprite found on obj or its active children, or null when obj is null or
    /// none is found.
    /// </summary>
    public static UISprite GetUISpriteInChildren(GameObject obj)
    {
        if (null == obj || null == obj.GetComponentInChildren<UISprite>())
            return null;

        return obj.GetComponentInChildren<UISprite>();
    }

    /*아래는 우리게임 해상도 720x1280기준을 두고 가로로 같은 비율로 리사이즈는 경우
    InHeight: 720이 들어옴 -> 720 * (해상도height / 720)로 스케일 보정*/
    public static void ArrangeBackground(UITexture InTexture)
    {        
        if (null == InTexture)
            return;

        // Scales the screen to a height of 720 while keeping its aspect ratio, then adds 2 to each
        // side. Example: on 1920x1080 the ratio is 720/1080 = 0.667, the width becomes 1280, and
        // the texture is set to 1282 by 722.
        float ratio = 720.0f / Screen.height;
        int nWidth = (int)(Screen.width * ratio);
        InTexture.width = nWidth + 2;
        InTexture.height = 720 + 2;
    }

    /*아래는 우리게임 해상도 720x1280기준을 두고 가로로 같은 비율로 리사이즈는 경우
    InHeight: 720이 들어옴 -> 720 * (해상도height / 720)로 스케일 보정*/
    public static void ArrangeBackground(UISprite InSprite)
    {
        if (null == InSprite)
            return;

        // Same sizing as the UITexture overload, applied to a sprite: 1920x1080 gives 1282 by 722.
        float ratio = 720.0f / Screen.height;
        int nWidth = (int)(Screen.width * ratio);
        InSprite.width = nWidth + 2;
        InSprite.height = 720 + 2;
    }

    /*아래는 우리게임 해상도 720x1280기준을 두고 가로로 같은 비율로 리사이즈는 경우 InHeight는 720.0f을 기준으로 애셋 계산한 사이즈로 세팅한다
    InHeight: 720으로 들어왔다면 V3냥 2배 해줘서 1440이다
    InHeight: 50으로 들어왔다면 V3냥 2배 1440/720 = 2.0f 이다*/
    public static void ArrangeBackgroundHorizon(UISprite InSprite, int InHeight)
    {
        if (null == InSprite)
            return;

        // Width follows the same 720-high scaling plus 2, but height is InHeight exactly as given.
        // Example: 2560x1440 gives ratio 0.5 and width 1280, so the sprite becomes 1282 by
        // InHeight.
        float ratio = 720.0f / Screen.height;
        int nWidth = (int)(Screen.width * ratio);
        InSprite.width = nWidth + 2;
        InSprite.height = InHeight;
    }

    /*아래는 우리게임 해상도 720x1280기준을 두고 가로로 같은 비율로 리사이즈는 경우 InHeight는 720.0f을 기준으로 애셋 계산한 사이즈로 세팅한다
    InHeight: 720으로 들어왔다면 V3냥 2배 해줘서 1440이다
    InHeight: 50으로 들어왔다면 V3냥 2배 1440/720 = 2.0f 이다*/
    public static void ArrangeBackgroundHorizon(UITexture InTexture, int InHeight)
    {
        if (null == InTexture)
            return;

        // Texture version of the same rule: scaled width plus 2, and InHeight unchanged.
        float ratio = 720.0f / Screen.height;
        int nWidth = (int)(Screen.width * ratio);
        InTexture.width = nWidth + 2;
        InTexture.height = InHeight;
    }

    // #Logic_Arrangement
    public static void SetProgressBar(UIProgressBar InProgressbar, UILabel InLabel, int InLevel, long InCurEXP)
    {
        if (null == InProgressbar)
            return;

        // Levels at or above the table's max grade show a full bar. Below that, the bar shows
        // progress inside the current level, and from level 2 up the previous level's total is
        // subtracted from both the current and the level total. Example: level 3 total 300, level
        // 2 total 200 and InCurEXP 250 give (250-200)/(300-200) = 0.5. At level 1 the raw values
        // are used.
        int compareLevel = ClassSingleton<EXPTableManager>.Instance.GetMaxGrade();
        if (compareLevel <= InLevel)
        {
            // 최고 랭인 경우
            InProgressbar.value = 1.0f;
        }
        else
        {            
            long nTotalEXP = ClassSingleton<EXPTableManager>.Instance.GetTotalEXP(InLevel);
            long nCurEXP = InCurEXP;
            if (1 < InLevel)
            {
                nCurEXP = InCurEXP - ClassSingleton<EXPTableManager>.Instance.GetTotalEXP(InLevel - 1);
                nTotalEXP -= ClassSingleton<EXPTableManager>.Instance.GetTotalEXP(InLevel - 1);
            }

            // A level span of zero or less shows an empty bar instead of dividing by it.
            if (0 >= nTotalEXP)
                InProgressbar.value = 0.0f;
            else
                InProgressbar.value = (float)nCurEXP / (float)nTotalEXP;
        }

        if (null != InLabel)
        {
            // Truncates rather than rounds to one decimal place of percent before P1 formatting.
            // Example: value 0.12345 gives 1234.5; minus 4.5 that is 1230, and times 0.0001 it is
            // 0.123, shown as 12.3 percent. A full bar stays 1.0, shown as 100.0 percent.
            float fPercentValue = (InProgressbar.value * 10000.0f);
            fPercentValue = (fPercentValue - (fPercentValue % 10.0f)) * 0.0001f;
            InLabel.text = string.Format("{0:P1}", fPercentValue);
        }
    }

    /// <summary>
    /// Fills InFormat with InA as {0}, InB as {1}, and InA's share of InA + InB as {2}. The share
    /// is a fraction truncated to three decimals: 3 and 1 give 0.75, and 1 and 2 give 3333.3, then
    /// 3330, then 0.333.
    /// </summary>
    public static void SetRecord(UILabel InLabel, string InFormat, int InA, int InB)
    {
        if (null == InLabel || string.IsNullOrEmpty(InFormat))
            return;

        // With no counts the format gets zeros, which also keeps the division below from dividing
        // by zero.
        if (0 >= InA + InB)
        {
            InLabel.text = string.Format(InFormat, 0, 0, 0.0f);
            return;
        }

        float fWinRatio = (float)InA / (float)(InA + InB);
        float fPercentValue = fWinRatio * 10000.0f;
        fPercentValue = (fPercentValue - (fPercentValue % 10.0f)) * 0.0001f;
        InLabel.text = string.Format(InFormat, InA, InB, fPercentValue);
    }

    /// <summary>
    /// Coroutine that works in two passes over every UISprite under InGO, inactive ones included.
    /// The first pass collects atlas names from sprites that have no atlas yet but carry an
    /// AtlasSet with a name. It then loads each named atlas from the Patch bundle, one after
    /// another. Only after all loads finish does it attach the loaded UIAtlas and, if one is set,
    /// the sprite name. InMono runs the nested loads. Sprites whose atlas object or UIAtlas
    /// component cannot be found are left untouched.
    /// </summary>
    public static IEnumerator CoApplyAtlas(GameObject InGO, MonoBehaviour InMono)
    {
        if (null == InGO || null == InMono)
            yield break;

        UISprite[] sprs = InGO.GetComponentsInChildren<UISprite>(true);
        if (sprs != null)
        {
            List<string> listAtlasName = new List<string>();
            int InCount = sprs.Length;
            for (int i = 0; i < InCount; ++i)
            {
                if (null != sprs[i].atlas)
                    continue;

                AtlasSet set = sprs[i].GetComponent<AtlasSet>();
                if (null == set)
                    continue;

                if (string.IsNullOrEmpty(set.m_AtlasName))
                {
                    Logger.onError("[Util] CoApplyAtlas.AtlasSet.m_AtlasName.null<-" + InGO.name);
                    continue;
                }

                // Several sprites can share an atlas; the list keeps each name once so that atlas
                // is loaded only once.
                if (!listAtlasName.Contains(set.m_AtlasName))
                    listAtlasName.Add(set.m_AtlasName);
            }

            int InAtlasCount = listAtlasName.Count;
            for (int i = 0; i < InAtlasCount; ++i)
            {
                // Each load is waited on before the next one starts.
                yield return InMono.StartCoroutine(AssetBundleManager.Instance.CoLoad("Patch", "/Atlas/", listAtlasName[i]));
            }

            // The second pass applies the same filters as the first, now that the atlases have
            // been loaded.
            for (int i = 0; i < InCount; ++i)
            {
                if (null != sprs[i].atlas)
                    continue;

                AtlasSet set = sprs[i].GetComponent<AtlasSet>();
                if (null == set)
                    continue;

                if (string.IsNullOrEmpty(set.m_AtlasName))
                {
                    Logger.onError("[Util] CoApplyAtlas.AtlasSet.m_AtlasName.null<-" + InGO.name);
                    continue;
                }

                string patchPath = "Patch/Atlas/" + set.m_AtlasName;
                GameObject atlasGo = ResourceLoader.Instance.Get<GameObject>("Patch", "/Atlas/" + set.m_AtlasName);
                if (null == atlasGo)
                {
                    continue;
                }

                UIAtlas atlas = atlasGo.GetComponent<UIAtlas>();
                if (null == atlas)
                {                    
                    continue;
                }

                sprs[i].atlas = atlas;
                if (!string.IsNullOrEmpty(set.m_SpriteName))
                    sprs[i].spriteName = set.m_SpriteName;
            }
        }
    }

    /// <summary>
    /// Turns the two-character sequences backslash-r, backslash-n and backslash-t in stored text
    /// into real carriage return, newline and tab characters; other backslashes stay as they are.
    /// </summary>
    public static  string ArrangeString(string InText)
    {
        InText = InText.Replace("\\r", "\r");
        InText = InText.Replace("\\n", "\n");
        InText = InText.Replace("\\t", "\t");
        return InText;
    }

    /// <summary>
    /// Paints every UILabel and UISprite on InObject and its active children. The color is
    /// InActiveColor when InActive is true and InInactiveColor otherwise. Inactive children are
    /// skipped because GetComponentsInChildren is called without includeInactive.
    /// </summary>
    public static void SetNGUIColorOfChildren(GameObject InObject, bool InActive, Color InActiveColor, Color InInactiveColor)
    {
        if (null == InObject)
            return;

        UILabel[] Labels = InObject.GetComponentsInChildren<UILabel>();
        if (null != Labels)
        {
            int InCount = Labels.Length;
            for (int i = 0; i < InCount; ++i)
            {
                if (InActive)
                    Labels[i].color = InActiveColor;
                else
                    Labels[i].color = InInactiveColor;
            }            
        }

        UISprite[] Sprites = InObject.GetComponentsInChildren<UISprite>();
        if (null != Sprites)
        {
            int InCount = Sprites.Length;
            for (int i = 0; i < InCount; ++i)
            {
                if (InActive)
                    Sprites[i].color = InActiveColor;
                else
                    Sprites[i].color = InInactiveColor;
            }
        }
    }

    /// <summary>
    /// Maps the first item group byte to an equip slot. For characters, a second byte of 2 gives
    /// the blue slot and any other value gives the red one. An unknown group returns E_SLOT_MAX.
    /// </summary>
    public static ShareType.E_EQUIP_TYPE ChangeEquipType(byte group1, byte group2)
    {
        switch (group1)
        {
            case (byte)ItemGroupOne.Character:
                {
                    if (2 == group2)
                    {
                        return ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_BLUE;
                    }
                    else
                    {
                        return ShareType.E_EQUIP_TYPE.E_SLOT_CHARACTER_RED;
                    }
                }

            case (byte)ItemGroupOne.WeaponMain:
                {
                    return ShareType.E_EQUIP_TYPE.E_SLOT_MAIN_WEAPON;
                }

            case (byte)ItemGroupOne.WeaponSub:
                {
                    return ShareType.E_EQUIP_TYPE.E_SLOT_SUB_WEAPON;
                }


            case (byte)ItemGroupOne.WeaponMelee:
                {
                    return ShareType.E_EQUIP_TYPE.E_SLOT_KNIFE;
                }

            case (byte)ItemGroupOne.WeaponThrow:
                {
                    return ShareType.E_EQUIP_TYPE.E_SLOT_THROW;
                }

            default:
                {
                    return ShareType.E_EQUIP_TYPE.E_SLOT_MAX;
                }
        }
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, each padded to two digits. Hours are not
    /// wrapped at 24: 3725 gives 01:02:05 and 90000 gives 25:00:00.
    /// </summary>
    public static string GetStringTime(int InSecond)
    {
        /*좀비 진화레벨 측정 UI의 시간표시 방식에 관한 User Story*/

        // 1. 시:분:초의 형태여야합니다.
        int hour = InSecond / 3600;
        int min = (InSecond - hour * 3600) / 60;
        int sec = InSecond - hour * 3600 - min * 60;
        return string.Format("{0:D02}:{1:D02}:{2:D02}", hour, min, sec);        
    }

    /// <summary>
    /// Chooses localized remaining-time text. int.MaxValue gives the infinite text, zero or below
    /// gives the expired text, and under 60 seconds gives a fixed under-a-minute text. IsObtained
    /// switches every case to its obtain variant.
    /// </summary>
    public static string GetStringItemRemainTime(int InSecond, bool IsObtained = false)
    {
        /*뽀인트상점 아이템 이펙트 표시방식에 관한 User Story*/

        // 1. 년, 월, 일, 시, 분의 형태여야합니다.
        if (int.MaxValue == InSecond)
            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_INFI);

        // 1분 이상 남았을 경우에만 표기합니다.
        if (0 >= InSecond)
            return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_EXPIRE);
        else if (60 > InSecond)
        {
            if (IsObtained)
                return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_REMAINTIME_1MIN_OBTAIN);
            else
                return ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_REMAINTIME_1MIN);
        }

        // (1)여기에 걸린다는건 1분이상 동안 유효하다는 것입니다.
        // 남은 시간(초)를 년,월,일,시,분으로 나눕니다.
        int day = InSecond / 86400;
        // Longer times use the largest unit present: a day or more formats day, hour and minute;
        // an hour or more formats hour and minute; otherwise minutes only. Example: 90061 seconds
        // is 1 day, 1 hour, 1 minute and 1 second, so the days text gets 1, 1, 1 and the leftover
        // second is not shown.
        int hour = (InSecond - day * 86400) / 3600;
        int min = (InSecond - day * 86400 - hour * 3600) / 60;
        int sec = (InSecond - day * 86400 - hour * 3600 - min * 60);

        // 1일 이상
        if (1 <= day)
        {
            if (IsObtained)
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_DAYS_OBTAIN), day, hour, min);
            else
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_DAYS), day, hour, min);
        }

        // 1시간 이상
        else if (1 <= hour)
        {
            if (IsObtained)
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_HOUR_OBTAIN), hour, min);
            else
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_HOUR), hour, min);
        }

        // 1분 이상
        else
        {
            if (IsObtained)
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_MINUTE_OBTAIN), min);
            else
                return string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_REMAINTIME_MINUTE), min);
        }
    }

    /// <summary>
    /// Returns a name for each cost type: a single backslash character for Won, and Coin for any
    /// type not listed.
    /// </summary>
    public static string GetImgNameByCostType(ShopCostType costType)
    {
        if (ShopCostType.Dia == costType)
            return "Dia";
        else if (ShopCostType.Dollor == costType)
            return "$";
        else if (ShopCostType.Won == costType)
            return "\\";
        else
            return "Coin";
    }

    /// <summary>
    /// Dia and unlisted types use thousands grouping with no decimals, so N0 turns 1234.6 into
    /// 1,235 under an English culture. Dollor and Won prefix a dollar sign or a single backslash
    /// and keep the float's default text, for example $4.99.
    /// </summary>
    public static string GetCostNoti(ShopCostType costType, float cost)
    {
        if (ShopCostType.Dia == costType)
            return string.Format("{0:N0}", cost);
        else if (ShopCostType.Dollor == costType)
            return string.Format("${0}", cost);
        else if (ShopCostType.Won == costType)
            return string.Format("\\{0}", cost);
        else
            return string.Format("{0:N0}", cost);
    }

    /// <summary>
    /// Looks the item code up in ItemManager and returns its m_ImgName, or an empty string when no
    /// item data exists.
    /// </summary>
    public static string GetThumbnailName(int itemCode)
    {
        ItemTableData data = ClassSingleton<ItemManager>.Instance.GetItemData(itemCode);
        if (null == data)
            return string.Empty;

        return data.m_ImgName;
    }

    /// <summary>
    /// Returns the raw value of the chosen weapon stat as text, or an empty string for a null
    /// weapon or an unknown type. MaxAmmo shows the clip size and the rest of the ammo:
    /// m_MaxClipAmmo 30 and m_MaxAmmo 120 give 30/90.
    /// </summary>
    public static string GetWeaponStatus(WeaponPVData weaponPV, WeaponStatusUI type)
    {
        if (null == weaponPV)
            return string.Empty;

        if (WeaponStatusUI.Damage == type)
            return string.Format("{0}", weaponPV.m_Damage);
        else if (WeaponStatusUI.Accuracy == type)
            return string.Format("{0}", weaponPV.m_UIAccuracy);
        else if (WeaponStatusUI.FireSpeed == type)
            return string.Format("{0}", weaponPV.m_UIFireSpeed);
        else if (WeaponStatusUI.Recoil == type)
            return string.Format("{0}", weaponPV.m_UIRecoil);
        else if (WeaponStatusUI.Weight == type)
            return string.Format("{0}", weaponPV.m_UIWeight);
        else if (WeaponStatusUI.MaxAmmo == type)
            return string.Format("{0}/{1}", weaponPV.m_MaxClipAmmo, weaponPV.m_MaxAmmo - weaponPV.m_MaxClipAmmo);
        else
            return string.Empty;
    }

    /// <summary>
    /// Turns a stat into a bar fill by scaling it by 0.01, so a UI value of 75 gives 0.75. Only
    /// damage is capped, at 1.0 for 100 or more; the other stats are not clamped. Unknown types,
    /// including MaxAmmo, give 0.
    /// </summary>
    public static float GetWeaponStatusProgress(WeaponPVData weaponPV, WeaponStatusUI type)
    {
        if (WeaponStatusUI.Damage == type)
        {
            // 최대 RawDamage 100으로 고정합니다.
            if (100.0f <= weaponPV.m_Damage)
                return 1.0f;
            else
                return weaponPV.m_Damage * 0.01f;
        }

        if (WeaponStatusUI.Accuracy == type)
            return weaponPV.m_UIAccuracy * 0.01f;
        else if (WeaponStatusUI.FireSpeed == type)
            return weaponPV.m_UIFireSpeed * 0.01f;
        else if (WeaponStatusUI.Recoil == type)
            return weaponPV.m_UIRecoil * 0.01f;
        else if (WeaponStatusUI.Weight == type)
            return weaponPV.m_UIWeight * 0.01f;
        else
            return 0.0f;
    }

    /// <summary>
    /// Writes position x, y and z, then opacity and scale, as five comma-separated numbers in
    /// invariant culture, so the decimal mark is a period and cannot be confused with the
    /// separator. GetUICustomValueFromPlayerProps reads this layout back.
    /// </summary>
    public static string GetStringUICustomValue(Vector3 InPosition, float InOpacity, float InScale)
    {
        System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
        return string.Format(InPosition.x.ToString(inv) + "," + InPosition.y.ToString(inv) + "," + InPosition.z.ToString(inv) + "," + InOpacity.ToString(inv) + "," + InScale.ToString(inv));
    }

    /// <summary>
    /// Reads the string saved under InKeyName in PlayerPrefs and parses its first five comma fields
    /// into position, opacity and scale. A missing key, or fewer than five fields, returns
    /// Vector3.zero with opacity 0.75 and scale 1, and extra fields are ignored. A field that fails
    /// to parse is logged and becomes 0 rather than keeping its default, because TryParse writes 0
    /// on failure.
    /// </summary>
    public static Vector3 GetUICustomValueFromPlayerProps(string InKeyName, out float OutOpacity, out float OutScale)
    {
        Vector3 OutValue = Vector3.zero;
        OutOpacity = 0.75f;
        OutScale = 1.0f;

        string stored = PlayerPrefs.GetString(InKeyName, string.Empty);        
        if (string.IsNullOrEmpty(stored))
            return OutValue;

        string[] split = stored.Split(new char[] { ',' });
        if (null == split || 5 > split.Length)
            return OutValue;        

        if (!float.TryParse(split[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out OutValue.x))
            Logger.on("[Util] GetUICustomValueFromPlayerProps.failed.3");

        if (!float.TryParse(split[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out OutValue.y))
            Logger.on("[Util] GetUICustomValueFromPlayerProps.failed.3");

        if (!float.TryParse(split[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out OutValue.z))
            Logger.on("[Util] GetUICustomValueFromPlayerProps.failed.3");

        if (!float.TryParse(split[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out OutOpacity))
            Logger.on("[Util] GetUICustomValueFromPlayerProps.failed.3");

        if (!float.TryParse(split[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out OutScale))
            Logger.on("[Util] GetUICustomValueFromPlayerProps.failed.3");

        return OutValue;
    }
}
