/*
 * Shows one slot per attendance day. Slot i receives the reward for day i + 1 from
 * DailyAttendManager when the popup opens. RefreshUI then marks days up to the attend day as
 * Gained, the reward day as Open and the remaining days as Locked. It highlights the today box on
 * the last slot it marked Gained or Open.
 */
using UnityEngine;

public class Popup_DailyAttendent : PopupBase
{
    [SerializeField]
    private ListItem_DailyAttendent[] m_DailyQuests = null;
    [SerializeField]
    private UISprite m_SpriteMask = null;


    private void Awake()
    {
    }

    private void Start()
    {
        Util.ArrangeBackground(m_SpriteMask);
    }

    protected override void OnDestroy()
    {
        Util.DestroyArray(ref m_DailyQuests);

        m_SpriteMask = null;

        base.OnDestroy();
    }

    protected override void Open()
    {
        // With no slots configured, the popup closes without running base.Open.
        if (null == m_DailyQuests)
        {
            Hide();
            return;
        }
        
        base.Open();

        int max = m_DailyQuests.Length;
        for (int i = 0; i < max; ++i)
        {
            DailyAttendRewardData rewardData = ClassSingleton<DailyAttendManager>.Instance.GetReward((byte)(i+1));
            // A null reward leaves that slot's reward unchanged.
            if (null != rewardData)
            {
                m_DailyQuests[i].SetReward(rewardData);
            }
        }

        // 기존 데이터 출력
        RefreshUI();
    }

    public void Hide()
    {
        // refreshUI없이 닫힘 -> 메모리 떼우기 팝업이 이어서 등장해도 깜빡임 발생
        Close();
    }

    public void OnClose()
    {
        Hide();
    }

    public void RefreshUI()
    {
        int openedIndex = -1;
        int max = m_DailyQuests.Length;
        for (int i = 0; i < max; ++i)
        {
            // For example, with an attend day of 3 and a reward day of 4, slots 0 to 2 become
            // Gained and slot 3 becomes Open, so openedIndex ends at 3.
            if ((i + 1) <= ClassSingleton<DailyAttendManager>.Instance.GetAttendDay())
            {
                m_DailyQuests[i].SetState(DailyState.Gained);
                openedIndex = i;
            }
            else if ((i + 1) == ClassSingleton<DailyAttendManager>.Instance.GetAttendRewardDay())
            {
                m_DailyQuests[i].SetState(DailyState.Open);
                openedIndex = i;
            }
            else
            {
                m_DailyQuests[i].SetState(DailyState.Locked);
            }
        }

        if (-1 < openedIndex && openedIndex < m_DailyQuests.Length && null != m_DailyQuests[openedIndex])
        {
            // 열린 오늘 보상 출력
            m_DailyQuests[openedIndex].OnOffTodayBox(true);
        }
    }

    public void PlaySound()
    {
        if (true == OptionData.Instance.GetPlayFXSound())
        {
            // Plays an AudioSource on the same GameObject, only when FX sound is enabled and such
            // a component exists.
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            if (null != audioSource)
            {
                audioSource.Play();
            }
        }
    }
}
