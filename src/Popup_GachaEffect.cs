/*
 * Plays the reveal sequence for one gacha result inside a popup and offers a paid re-roll of its
 * period. Show looks up the result item, marks it new in the inventory and registers the popup.
 * Open then runs CoOpen, which loads the card thumbnail, picks the box material and starts the
 * StartFX timeline. OnSkip moves the reveal on in two stages that share the m_bIsSkip flag: the
 * first call jumps to the end pose, and the second call flips the card, shows the bottom UI and
 * tells the server the reveal is done. Both close paths stop the effects and animations before
 * hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ShareType;
using NSharedEnum;

//-----------------------------------------------------------------------------

public class Popup_GachaEffect : PopupBase
{

    /// <summary>
    /// Each value is a position in m_FXs, so the serialized array must follow this order. Values
    /// past the end of the array are ignored by SetParticleActive.
    /// </summary>
    private enum EGachaFXs : byte
    {
        Gradient = 0,
        BulletFX,
        HitFX,
        BoxFx,
        ParticleOne,
        GlowOne,
        GlowEdge_Normal,
        GlowEdge_Rare,
    }

    // == class serialized member variables ==
    [SerializeField]
    private Animation m_GachaAnimation = null;

    [SerializeField]
    private ParticleSystem[] m_FXs = null;

    [SerializeField]   
    private Transform m_CardBack = null;

    [SerializeField]
    private GameObject m_BottomUI = null;

    [SerializeField]
    private GameObject m_ScreenTouchNoti = null;

    [SerializeField]
    private GachaCard m_GachaCard = null;

    [SerializeField]
    private GameObject m_RePeriodBuyObj = null;

    [SerializeField]
    private UILabel m_ReBuyExplain = null;

    /// <summary>
    /// Every mesh gets material 0 for a normal result or material 1 for a rare one.
    /// </summary>
    [SerializeField]
    private MeshRenderer[] m_BoxMeshes = null;

    [SerializeField]
    private Material[] m_Materials = null;

    /// <summary>
    /// Clip 0 plays when StartFX begins and clip 1 plays when the card turns over.
    /// </summary>
    [SerializeField]
    private AudioClip[] m_AudioClips = null;
    // ---------------------

    // == class private member variables ==
    AudioSource m_AudioSource = null;

    // ------------------------------------

    // == class private static variables ==
    private const string m_OneItemAniName = "GachaEffect_One";
    private const string m_OneLoopAniName = "GachaEffect_One_loop";
    // ------------------------------------

    // == class private variables
    private bool m_bIsSkip = false;
    private bool m_bIsRebuy = true;
    /// <summary>
    /// Set in CoOpen when the period is 30 or more. StartFX and Skip use it to choose the rare or
    /// normal glow edge.
    /// </summary>
    private bool m_bIsRare = false;

    /// <summary>
    /// Handles are kept so that a restart or skip can stop the running coroutine first.
    /// </summary>
    private Coroutine m_FXCoroutine = null;
    private Coroutine m_TurnWaitCoroutine = null;

    private PeriodItemDB m_GachaItemDB = null;
    private ItemTableData m_GachaItemData = null;

    // ----------------------------

    // == class private static readonly variables ==
    private const int c_ChangePeriodCost = 50;
    // =============================================



    // == unity event functions ==

    void Awake()
    {
        // May be null; PlaySound and StopSound check for that.
        m_AudioSource = GetComponent<AudioSource>();
    }

    protected override void OnDestroy()
    {
        m_GachaAnimation = null;
        Util.DestroyArray(ref m_FXs);
        m_CardBack = null;
        m_BottomUI = null;
        m_ScreenTouchNoti = null;
        m_GachaCard = null;
        m_RePeriodBuyObj = null;
        Util.DestroyArray(ref m_BoxMeshes);
        Util.DestroyArray(ref m_Materials);

        m_FXCoroutine = null;
        m_TurnWaitCoroutine = null;

        m_GachaItemDB = null;
        m_GachaItemData = null;
        Util.DestroyArray(ref m_AudioClips);
        m_AudioSource = null;

        base.OnDestroy();
    }
    //--------------------------------



    // == genereal public functions ==

    public void Show()
    {
        // If the result or its period entry is missing, the method returns before registering, so
        // the reveal never starts.
        PeriodItemDB resultItem = ClassSingleton<ItemManager>.Instance.GetGachaResultItem();
        if (null == resultItem)
            return;

        m_GachaItemDB = ClassSingleton<ItemManager>.Instance.GetPeriodDB(
               resultItem.m_ItemCode, resultItem.m_byPeriod);
        if (null == m_GachaItemDB)
            return;

        // Hidden again at the end of CoOpen, once the thumbnail is loaded and the card is set up.
        WaitProgress.Instance.Show();

        m_GachaItemData = ClassSingleton<ItemManager>.Instance.GetItemData(m_GachaItemDB.m_ItemCode);

        InvenDB invenDB = ClassSingleton<ItemManager>.Instance.GetInvenDB(m_GachaItemDB.m_ItemCode);
        invenDB.m_bNew = true;

        Regist(false, false);
    }

    override protected void Open()
    {
        base.Open();

        StartCoroutine(CoOpen());
    }

    IEnumerator CoOpen()
    {
        // Resets the card rotation, card back and UI so that a reopened popup starts face down.
        RefreshPopup();

        // 아이템 이미지 로드
        string folderName = WeaponPVManager.Instance.GetThumbnailFolder(m_GachaItemData.m_ItemCode);
        // The bundle has to finish loading before GetPackage can find the texture in it.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Thumbnail/", folderName));
        Texture weaponTexture = ResourceLoader.Instance.GetPackage<Texture>("Patch", "/Thumbnail/" + folderName, m_GachaItemData.m_ImgName);

        m_GachaCard.Set(m_GachaItemData, m_GachaItemDB.m_byPeriod, weaponTexture);

        if (null != m_FXCoroutine)
            StopCoroutine(m_FXCoroutine);

        m_FXCoroutine = StartCoroutine(StartFX());

        // This is set after StartFX has started, which still works because StartFX reads it only
        // after its first 3.33 seconds of waiting.
        m_bIsRare = m_GachaItemDB.m_byPeriod >= 30;

        // For example, a 30-day item gives index 1. The inner check leaves a mesh's material
        // unchanged if m_Materials has fewer entries than the index needs.
        int materialIndex;
        if (m_bIsRare)
            materialIndex = 1;
        else
            materialIndex = 0;

        if (null != m_Materials)
        {
            for (int i = 0; i < m_BoxMeshes.Length; i++)
            {
                if (materialIndex < m_Materials.Length)
                    m_BoxMeshes[i].material = m_Materials[materialIndex];

            }
        }

        m_RePeriodBuyObj.SetActive(false);
        
        WaitProgress.Instance.Hide();
    }

    public void Hide()
    {
        RefreshPopup();
        Close();
    }

    /// <summary>
    /// Sets m_bIsSkip so that a later OnSkip call would take the turn-over branch. It also clears
    /// the gacha save flag, which OnRePeriodBuyClose leaves as it is.
    /// </summary>
    public void OnClose()
    {
        m_bIsSkip = true;

        if (null != m_FXCoroutine)
            StopCoroutine(m_FXCoroutine);

        // Turns off every effect except Gradient, because SetParticleActive ignores a deactivate
        // request for Gradient.
        for (int i = 0; i < m_FXs.Length; i++)
        {
            SetParticleActive((EGachaFXs)i, false);
        }

        m_GachaAnimation.Stop(m_OneItemAniName);
        m_GachaAnimation.Stop(m_OneLoopAniName);

        m_bIsRebuy = true;
        ClassSingleton<ItemManager>.Instance.SetSaveGachaReady(false);

        Hide();
    }

    public void OnRePeriodBuyClose()
    {
        m_bIsSkip = true;

        if (null != m_FXCoroutine)
            StopCoroutine(m_FXCoroutine);

        for (int i = 0; i < m_FXs.Length; i++)
        {
            SetParticleActive((EGachaFXs)i, false);
        }

        m_GachaAnimation.Stop(m_OneItemAniName);
        m_GachaAnimation.Stop(m_OneLoopAniName);

        m_bIsRebuy = false;

        Hide();
    }

    /// <summary>
    /// On the first call (a tap, or the end of StartFX), it jumps to the end pose and starts a
    /// 3-second timer. On the second call (a tap, or that timer), it flips the card.
    /// </summary>
    public void OnSkip()
    {
        if (m_bIsSkip)
        {
            m_ScreenTouchNoti.SetActive(false);
            StartCoroutine(OnTurnOver());
        }
        else
        {
            StopSound();

            m_bIsSkip = true;
            m_ScreenTouchNoti.SetActive(true);

            if (null != m_FXCoroutine)
                StopCoroutine(m_FXCoroutine);

            m_FXCoroutine = StartCoroutine(Skip());
            // When this timer fires, m_bIsSkip is already true, so the card flips without a tap.
            // RefreshPopup cancels the timer.
            m_TurnWaitCoroutine = StartCoroutine(Co3SecTurnCard());
        }
    }

    IEnumerator OnTurnOver()
    {
        PlaySound(1);

        Transform CardTrans = m_GachaCard.transform;
        Transform CardBackTrans = m_CardBack.transform;
        Transform FxTrans = m_FXs[(int)EGachaFXs.GlowOne].transform;

        Quaternion DestRot = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));

        // The Y component of the quaternion is 0 only while the card is unturned, so a second call
        // during or after a flip, such as a tap followed by the timer, exits here.
        if (CardTrans.localRotation.y != 0.0f)
            yield break;

        float startTime = Time.realtimeSinceStartup;
        float timeGap = 0.0f;
        while (timeGap < 1)
        {
            // The flip lasts 0.3 seconds of real time, so timeScale does not affect it. At 0.15
            // seconds timeGap passes 0.5 and the card back is hidden.
            timeGap = (Time.realtimeSinceStartup - startTime) / 0.3f;

            if (0.5f < timeGap)
                CardBackTrans.gameObject.SetActive(false);

            // Quaternion.Lerp clamps t to 1, so the last frame, where timeGap goes slightly over
            // 1, does not overshoot.
            CardTrans.localRotation = Quaternion.Lerp(Quaternion.identity, DestRot, timeGap);
            CardBackTrans.localRotation = Quaternion.Lerp(Quaternion.identity, DestRot, timeGap);
            FxTrans.localRotation = Quaternion.Lerp(Quaternion.identity, DestRot, timeGap);

            yield return new WaitForEndOfFrame();
        }

        // Snaps all three transforms to exactly 180 degrees after the loop.
        CardTrans.localRotation = DestRot;
        CardBackTrans.localRotation = DestRot;
        FxTrans.localRotation = DestRot;

        m_BottomUI.SetActive(true);

        // Periods under 30 days use the normal notice and longer periods use the 30-day notice,
        // the same choice RefreshLabel makes.
        if (m_GachaItemDB.m_byPeriod < 30)
            m_ReBuyExplain.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GACHA_REBUY_NOTI);
        else
            m_ReBuyExplain.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GACHA_REBUY_NOTI_30DAY);

        // The finish notice is sent only when a network proxy exists.
        if (null != NetworkClient.Instance.GetProxy())
            NetworkClient.Instance.GetProxy().FinishDirection(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend);
    }

    public void OnRePeriodBuy()
    {
        PlayerDB playerDB = ClassSingleton<GameDocument>.Instance.GetPlayerDB();
        // If no player record exists, the cost check is skipped and the confirmation is shown
        // anyway.
        if (null != playerDB && c_ChangePeriodCost > playerDB.GetDia())
        {
            Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_NOT_ENOUGH_CHANGE_PERIOD_COST), null);
            return;
        }

        // CallbackRePeriodBuy runs only when the player confirms this dialog.
        Messagebox.Instance.Show(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GACHA_RETRY_NOTI), CallbackRePeriodBuy, (System.Action)null);
    }

    void CallbackRePeriodBuy()
    {
        S_PERIOD_ITEM_BASE_INFO itemBaseInfo = new S_PERIOD_ITEM_BASE_INFO();
        itemBaseInfo.nItemCode = m_GachaItemDB.m_ItemCode;
        itemBaseInfo.byPeriod = m_GachaItemDB.m_byPeriod;

        // The save flag is raised before the request is sent. OnClose lowers it again.
        ClassSingleton<ItemManager>.Instance.SetSaveGachaReady(true);
        WaitProgress.Instance.Show();
        NetworkClient.Instance.GetProxy().ChangePeriodItem(Nettention.Proud.HostID.HostID_Server, Nettention.Proud.RmiContext.SecureReliableSend, itemBaseInfo);
    }

    public override void RefreshLabel()
    {
        if (null == m_GachaItemDB)
            return;

        if (m_GachaItemDB.m_byPeriod < 30)
            m_ReBuyExplain.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GACHA_REBUY_NOTI);
        else
            m_ReBuyExplain.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CM_SHOP_GACHA_REBUY_NOTI_30DAY);
    }

    private void RefreshPopup()
    {
        m_BottomUI.SetActive(false);
        m_ScreenTouchNoti.SetActive(false);

        if (null != m_TurnWaitCoroutine)
        {
            StopCoroutine(m_TurnWaitCoroutine);
            m_TurnWaitCoroutine = null;
        }

        m_GachaCard.transform.localRotation = Quaternion.identity;
        m_CardBack.localRotation = Quaternion.identity;
        m_CardBack.gameObject.SetActive(true);
    }

    /// <summary>
    /// Timeline: gradient and bullet start at 0 seconds, the hit effect at 2 seconds, and the box,
    /// glow and edge at about 3.33 seconds. At 7 seconds it calls OnSkip.
    /// </summary>
    IEnumerator StartFX()
    {
        // Reset here so that the first OnSkip call of each reveal takes the jump-to-end branch.
        m_bIsSkip = false;
        PlaySound(0);

        SetParticleActive(EGachaFXs.Gradient, true);
        SetParticleActive(EGachaFXs.BulletFX, true);

        m_GachaAnimation[m_OneItemAniName].time = 0.0f;
        m_GachaAnimation.Play(m_OneItemAniName);

        yield return new WaitForSeconds(2.0f);
        SetParticleActive(EGachaFXs.HitFX, true);

        yield return new WaitForSeconds(1.33333334f);
        SetParticleActive(EGachaFXs.BoxFx, true);
        SetParticleActive(EGachaFXs.GlowOne, true);

        if (m_bIsRare)
        {
            SetParticleActive(EGachaFXs.GlowEdge_Rare, true);
            SetParticleActive(EGachaFXs.GlowEdge_Normal, false);
        }
        else
        {
            SetParticleActive(EGachaFXs.GlowEdge_Rare, false);
            SetParticleActive(EGachaFXs.GlowEdge_Normal, true);
        }

        yield return new WaitForSeconds(3.66666675f);
        OnSkip();
    }

    void SetParticleActive(EGachaFXs fxIndex, bool bActive)
    {
        // The byte cast keeps the index non-negative. Indices at or beyond m_FXs.Length are
        // ignored.
        int index = (byte)fxIndex;

        if (0 > index || (m_FXs.Length - 1) < index)
            return;

        // GetComponentsInChildren also returns the root system, so the root is restarted or
        // stopped both directly and in the loop.
        ParticleSystem[] childFX = m_FXs[index].GetComponentsInChildren<ParticleSystem>();
        if (bActive)
        {
            m_FXs[index].gameObject.SetActive(true);

            m_FXs[index].time = 0;
            m_FXs[index].Play();

            if (null != childFX && 0 < childFX.Length)
            {
                for (int i = 0; i < childFX.Length; i++)
                {
                    childFX[i].time = 0;
                    childFX[i].Play();
                }
            }
        }
        else
        {
            // Gradient stays active through skips and closes.
            if (fxIndex == EGachaFXs.Gradient)
                return;

            m_FXs[index].Stop();
            m_FXs[index].Clear();
            m_FXs[index].time = 0;
            m_FXs[index].gameObject.SetActive(false);

            if (null != childFX && 0 < childFX.Length)
            {
                for (int i = 0; i < childFX.Length; i++)
                {
                    childFX[i].Stop();
                    childFX[i].Clear();
                    childFX[i].time = 0;
                }
            }
        }
    }

    /// <summary>
    /// Waits one frame, moves the intro animation to its last frame, then waits another frame
    /// before clearing the effects. This gives the jumped animation a frame to apply before the
    /// loop animation starts.
    /// </summary>
    IEnumerator Skip()
    {
        yield return true;
        m_GachaAnimation[m_OneItemAniName].time = m_GachaAnimation[m_OneItemAniName].length;

        yield return true;
        for (int i = 0; i < m_FXs.Length; i++)
        {
            // The glow edges are skipped here and set just below, so the correct edge for the
            // rarity ends up active.
            if ((byte)i == (byte)EGachaFXs.GlowEdge_Normal ||
                (byte)i == (byte)EGachaFXs.GlowEdge_Rare)
                continue;
            SetParticleActive((EGachaFXs)i, false);
        }

        if (m_bIsRare)
        {
            SetParticleActive(EGachaFXs.GlowEdge_Rare, true);
            SetParticleActive(EGachaFXs.GlowEdge_Normal, false);
        }
        else
        {
            SetParticleActive(EGachaFXs.GlowEdge_Rare, false);
            SetParticleActive(EGachaFXs.GlowEdge_Normal, true);
        }

        m_GachaAnimation[m_OneLoopAniName].time = 0.0f;
        m_GachaAnimation.Play(m_OneLoopAniName);
    }

    IEnumerator Co3SecTurnCard()
    {
        // After 3 seconds it calls OnSkip again, which flips the card when the player has not
        // tapped.
        yield return new WaitForSeconds(3.0f);
        OnSkip();
    }

    public void SetPossibleRebuy()
    {
        m_bIsRebuy = true;
    }

    void PlaySound(int InType)
    {
        // No sound plays when effect sounds are turned off in the options.
        if (false == OptionData.Instance.GetPlayFXSound())
            return;

        // A missing source, clip array or clip at the given index makes this do nothing.
        if (null == m_AudioSource || null == m_AudioClips || m_AudioClips.Length <= InType || null == m_AudioClips[InType])
            return;

        // Stopping first makes the new clip start from its beginning.
        m_AudioSource.Stop();
        m_AudioSource.clip = m_AudioClips[InType];
        m_AudioSource.Play();
    }

    void StopSound()
    {
        // Called before a skip so that the intro sound does not keep playing over the skipped
        // sequence.
        if (null != m_AudioSource)
            m_AudioSource.Stop();
    }
    //--------------------------------
}
