using System.Collections;
using UnityEngine;
using Nettention.Proud;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Attendance reward cell: one day's reward, its gained/open state and the today frame; clicking it
/// asks the server for today's reward.
/// </summary>
public class ListItem_DailyAttendent : ListItemBase
{
    // 보상 개수 라벨
    [SerializeField] private UILabel m_Count = null;
    // 획득 체크 마크 오브젝트
    [SerializeField] private GameObject m_Check = null;
    // 텍스쳐 커버
    [SerializeField] private UISprite m_SpriteCover = null;
    // 오늘의 수령 보상 텍스쳐 커버
    [SerializeField] private UISprite m_SpriteToday = null;

    // 코인 이미지는 돌아가지 않아야 함
    // 최초로 초기화한 값
    private Quaternion c_qCoin = Quaternion.identity;

    // 아이템 이미지는 z축이 틀어져 있기 때문에 돌아가지 않아야 함 <- 하드코딩
    private Quaternion c_qItem = Quaternion.identity;

    // 수류탄 아이템 스케일
    private Vector3 c_GrenadeScale = Vector3.one * 0.6f;
    // 수류탄 이미지는 걍 비스듬하게 눕힘
    private Quaternion c_qGrenade = Quaternion.identity;

    /// <summary>
    /// Open and default rewards draw at full colour; gained rewards are dimmed to gray and get the
    /// cover sprite.
    /// </summary>
    private readonly Color c_ActiveColor = Color.white;
    private readonly Color c_UnActiveColor = Color.gray;

    // 이 보상이 => 획득, 열림 상태인지 체크해야 함
    // 미획득한 상태에서는 눈속임으로 텍스쳐를 최초에는 회색조로 그림
    private DailyState m_DailyState = DailyState.LAST;

    // 초기화
    private void Awake()
    {
        // 클릭 이벤트 등록
        InitEventDelegate(this, "OnClick");

        // 이 리스트 아이템이 가지고 있는 아이템에 따라 어떤식으로 로테이션 돌려줄지에 대한 정보 초기화
        // 디비 넣기 귀찮(안됨)
        // 스크립트로

        // 코인 아이템인 경우
        c_CoinScale = new Vector3(0.6f, 0.6f, 1.0f);

        // 프레임 아이템인 경우
        c_ItemScale = new Vector3(0.25f, 0.25f, 1.0f);
        // 캐릭터 아이템인 경우
        c_CharacterScale = new Vector3(0.6f, 0.6f, 1.0f);

        // 프레임 아이템인 경우
        c_qItem.eulerAngles = new Vector3(0, 0, -38.53f);
    }

    /// <summary>
    /// Drops the serialized references once the cell is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        m_Count = null;
        m_Check = null;
        m_SpriteCover = null;
        m_SpriteToday = null;
    }

    // 언어 코드로 된 개수 라벨 적용
    private void SetCount(string InCount)
    {
        if (null != m_Count)
        {
            m_Count.text = InCount;
        }
    }

    // 보상 초기화
    public void SetReward(DailyAttendRewardData InData)
    {
        // A null record leaves the cell as it was: no label, index or thumbnail changes.
        if (InData == null) return;

        // UniqueIndex : 일차 순서(데이터)
        m_UniqueIndex = InData.byAttendDay;

        // 1번째줄 라벨 : ~ 일 출석 보상
        string strLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DAYS), InData.byAttendDay);
        // Coin, dia and item rewards clear this day label again below, so only dollar, won and
        // unknown types keep it.
        SetLabelMainText(strLabel);

        // Type 2 and 6 share the dia layout. An unknown type sets no label or thumbnail name, so
        // whatever the cell held before stays in place.
        switch(InData.byItemType)
        {
            case 1: // 코인
                {
                    OnCoin(InData);
                }
                break;

            case 2: // 다이아            
            case 6: // 컬러 다이아(포인트)
                {
                    OnDia(InData);
                }
                break;

            case 3: // 달러
                {
                    OnDollar(InData);
                }
                break;

            case 4: // 원
                {
                    OnWon(InData);
                }
                break;

            case 5: // 아이템
                {
                    OnItem(InData);
                }
                break;
        }

        // 이 아이템이 캐릭인지 or 아이템인지 or 화폐 아이템인지 바이트로 저장
        m_ByteData = InData.byItemType;
        // Kept so that ChangeTransform, which runs after the thumbnail load, can pick scale and
        // rotation without the reward record.
        m_IntData  = InData.nItemCode;

        // Must come after the type switch, which sets the thumbnail name and folder this load
        // reads.
        LoadThumbnail();

    }

    // 보상 썸네일 부르기 코루틴
    override protected IEnumerator CoLoadThumbnail(string InThumbnailName)
    {
        // The transform is set only after the base load finishes, so it applies to the loaded
        // texture and not to the old one.
        yield return base.CoLoadThumbnail(InThumbnailName);

        // 이미지 렌더링
        // 메인 이미지를 현제 콘텐츠 상태에 맞게끔 맞춰주는 작업 : (스케일이라던지, 피봇이라던지, 크기라던지, 원본 비율 유지 여부)
        ArrangementTextureMain();

        // 이미지에 따라 틀어져 있다던지.. 크기, 회전값 등을 조정함
        ChangeTransform(m_ByteData, m_IntData);

    }

    #region 각각 아이템별 초기화 함수

    // 코인인 경우
    private void OnCoin(DailyAttendRewardData InData)
    {
        // 2번째줄 개수 : 코인 ~개
        string strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_COIN), InData.nItemCount);
        SetCount(strCountLabel);

        // 코인은 이 라벨이 필요없음
        SetLabelMainText(string.Empty);

        // 썸네일 이름, 폴더
        m_ThumbnailName = "coin";
        m_ThumbnailFolder = "Item";
    }

    // 다이아인 경우
    private void OnDia(DailyAttendRewardData InData)
    {
        // 2번째줄 개수 
        string strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DIA), InData.nItemCount);
        SetCount(strCountLabel);

        // 다이아는 이 라벨이 필요없음
        SetLabelMainText(string.Empty);

        // 썸네일 이름, 폴더
        m_ThumbnailName = "dia";
        m_ThumbnailFolder = "Item";
    }

    // 달러인 경우
    private void OnDollar(DailyAttendRewardData InData)
    {
        // 2번째줄 개수 
        string strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_DOLLAR), InData.nItemCount);
        SetCount(strCountLabel);

        // 썸네일 이름, 폴더
        m_ThumbnailName = "dollar";
        m_ThumbnailFolder = "Item";
    }

    // 원인 경우
    private void OnWon(DailyAttendRewardData InData)
    {
        // 2번째줄 개수 
        string strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_DAILY_EVENT_WON), InData.nItemCount);
        SetCount(strCountLabel);

        // 썸네일 이름, 폴더
        m_ThumbnailName = "won";
        m_ThumbnailFolder = "Item";
    }

    // 아이템인 경우
    private void OnItem(DailyAttendRewardData InData)
    {

        // 아이템인 경우, 아이템 코드로 정보 가져와서
        // 아이템 이름, 아이템 썸네일 이름 딸깍.
        ItemTableData TheData = ClassSingleton<ItemManager>.Instance.GetItemData(InData.nItemCode);
        // With no table entry the count line is blanked and no thumbnail name is set, so
        // LoadThumbnail uses whatever name the cell already had.
        if(TheData == null)
        {
            SetCount(string.Empty);
            return;
        }

        // 2번째줄 아이템 뭐 어쩌고 라벨에 번역된 필요값 넣어주기
        string strName = ClassSingleton<LanguageManager>.Instance.Get(TheData.m_Name1Line);

        string strCountLabel = string.Empty;

        // 던지는 아이템의 경우 개수로 표시
        if(TheData.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
        {
            // Group 9 (throwables) shows a count; every other item shows the period, as a timed
            // item.
            strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_DAILY_EVENT_ITEM_COUNT), strName, InData.nItemCount);
        }
        else // 캐릭터 or 아이템인 경우, 기간제 아이템이니까
        {
            strCountLabel = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF2_DAILY_EVENT_ITEM_HOUR), strName, InData.byItemPeriod);
        }
        
        SetCount(strCountLabel);

        SetLabelMainText(string.Empty);

        // 썸네일 이름, 폴더
        m_ThumbnailName = TheData.m_ImgName;

        if(TheData.m_Group1 == (byte)ItemGroupOne.Character)
        {
            m_ThumbnailFolder = "Character";
        }
        else
        {
            m_ThumbnailFolder = WeaponPVManager.Instance.GetThumbnailFolder(InData.nItemCode);
        }
    }

    #endregion

    ////////////////////////////////////////////////////

    // 메인 이미지를 현제 콘텐츠 상태에 맞게끔 맞춰주는 작업 : (스케일이라던지, 피봇이라던지, 크기라던지, 원본 비율 유지 여부)
    // 이미지에 따라 틀어져 있다던지.. 크기, 회전값 등을 조정함
    override protected void ChangeTransform(byte InItemType, int InItemCode)
    {
        // Coin, dia, dollar and won all use the coin scale and rotation; only type 5 looks up the
        // item table.
        if (null == m_TextureMain) return;

        if (InItemType == (byte)ItemDefine.enItemType.Item) // 아이템인 경우
        {
            // 아이템 정보 땡겨오기
            ItemTableData TheData = ClassSingleton<ItemManager>.Instance.GetItemData(InItemCode);
            // When the item code has no table entry the texture keeps its previous scale and
            // rotation.
            if(TheData != null)
            {
                // 캐릭터인 경우
                if(TheData.m_Group1 == (byte)ItemGroupOne.Character)
                {
                    m_TextureMain.transform.localRotation = Quaternion.identity;

                    // 캐릭터는 스케일 조정이 필요함 
                    m_TextureMain.transform.localScale = c_CharacterScale;

                }
                else if(TheData.m_Group1 == (byte)ItemGroupOne.WeaponThrow)
                {
                    // Throwables get a 0.6 uniform scale. c_qGrenade is still identity, so they
                    // are not rotated.
                    m_TextureMain.transform.localScale = c_GrenadeScale;
                    m_TextureMain.transform.localRotation = c_qGrenade;
                }
                else
                {
                    // 하드코딩 비통때문에
                    m_TextureMain.transform.localScale = c_ItemScale;
                    // Other items get a 0.25 x 0.25 scale and the fixed -38.53 degree z rotation
                    // set in Awake.
                    m_TextureMain.transform.localRotation = c_qItem;
                }
            }
        }
        else // 코인, 다이아, 원, 달러 : 디폴트
        {
            // 회전값 초기화
            m_TextureMain.transform.localRotation = c_qCoin;
            m_TextureMain.transform.localScale = c_CoinScale;
        }
    }

    /// <summary>
    /// Applies the gained or open look and remembers the state. It does nothing if the check, main
    /// texture or cover is missing, so the stored state is not updated then either.
    /// </summary>
    public void SetState(DailyState InState)
    {
        // Because of this early return m_DailyState can stay at LAST, and a later Gained call will
        // run FixTween again.
        if (null == m_Check || null == m_TextureMain || null == m_SpriteCover) return;
        
        switch(InState)
        {
            case DailyState.Gained: // 얻었냐?
                {
                    // 최초에 획득 상태로 세팅되는 경우가 있다.
                    // 이런 아이템리스트의 경우 눈속임의 tween이 동작하지 않기 때문에 마지막에 stop 해줬던 값으로 tween을 고정해 줘야함
                    if(m_DailyState == DailyState.LAST)
                    {
                        // Only the first state set after creation can still be LAST, so the tween
                        // is frozen only when the cell starts out already gained.
                        FixTween();
                    }

                    m_Check.SetActive(true);
                    m_TextureMain.color = c_UnActiveColor;
                    m_SpriteCover.enabled = true; 
                }
                break;

            case DailyState.Open: // 받아갈수 잇냐?
                {
                    m_Check.SetActive(false);
                    m_TextureMain.color = c_ActiveColor;
                    m_SpriteCover.enabled = false;
                }
                break;

            // Any state other than Gained or Open looks the same as Open.
            default:
                {
                    m_Check.SetActive(false);
                    m_TextureMain.color = c_ActiveColor;
                    m_SpriteCover.enabled = false; 
                }
                break;
        }

        m_DailyState = InState;
    }

    // 오늘이냐?
    public void OnOffTodayBox(bool InOn)
    {
        if(null != m_SpriteToday)
        {
            m_SpriteToday.enabled = InOn;
        }
    }

    // tween으로 인해 이미지가 너무 이쁘게 스타트 애니메이션 나오는 경우가 있기 때문에
    // Gained 를 처음에 보내는 경우가 있다.
    // 그래서 이미지 스타트 애니메이션을 멈추고 바로 가운데 이벤트로 보내줌
    private void FixTween()
    {
        // Without the check mark there is no tween to freeze.
        if(null == m_Check)
        {
            return;
        }

        TweenScale TheScale = m_Check.GetComponent<TweenScale>();
        if(null != TheScale)
        {
            // Setting from equal to to makes the check-mark tween play as a no-op, so it shows
            // already at its end scale.
            TheScale.from = TheScale.to;
        }
    }

    // 클릭 이벤트
    private void OnClick()
    {
        // This is an NGUI click, so UIButton.current is read to get the pressed button. Without it
        // nothing is sent.
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[ListItem_DailyAttendent] OnClick." + UIButton.current.name);

        // 이 놈이 클릭되면 보상 수령 RMI날림
        if(null != NetworkClient.Instance.GetProxy() && ClassSingleton<DailyAttendManager>.Instance.GetAttendRewardDay() != 0)
        {
            // The claim is sent only when a proxy exists and the manager reports a non-zero reward
            // day; otherwise the "cannot gain" toast is shown.
            NetworkClient.Instance.GetProxy().RecvAttendReward(HostID.HostID_Server, RmiContext.SecureReliableSend);
        }
        else if(null != UIManager.Instance.GetToastMessage())
        {
            string StringMsg = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DAILY_EVENT_NOT_GAIN);
            UIManager.Instance.GetToastMessage().Add(StringMsg);
        }

    }

}
