/*
 * Mission row: shows the mission name for its step, either completion or the remaining time, a
 * progress bar, a "now / goal" count, and a coin or diamond reward. Null data shows a placeholder
 * state: complete text, an empty bar, "0 / 1" and zero coins. The serialized widgets are
 * null-checked before use, so a missing one just leaves that part untouched. SetReward then places
 * the reward icon to the left of the reward label, using the label's printed width.
 */
using UnityEngine;

public class ListItem_Mission : ListItemBase
{
    #region UI
    [SerializeField]
    UILabel m_LabelTime = null;

    [SerializeField]
    UIProgressBar m_ProgressBar = null;

    [SerializeField]
    UILabel m_LabelArchieve = null;

    [SerializeField]
    UILabel m_LabelReward = null;

    [SerializeField]
    UISprite m_SpriteReward = null;
    #endregion

    #region END PROCESS
    void OnDestroy()
    {
        m_LabelTime = null;
        m_ProgressBar = null;
        m_LabelArchieve = null;
        m_LabelReward = null;
        m_SpriteReward = null;
    }
    #endregion

    #region INTERFACE
    public void Set(MissionData InData, UIScrollView InScrollView)
    {
        SetUIScrollView(InScrollView);

        if (InData == null)
        {
            SetLabelMainText(string.Empty);

            if (null != m_LabelTime)
            {
                m_LabelTime.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_COMPLETE);
            }
            if (null != m_ProgressBar)
                m_ProgressBar.value = 0.0f;

            if (null != m_LabelArchieve)
                m_LabelArchieve.text = "0 / 1";

            if (null != m_LabelReward)
                m_LabelReward.text = "0";

            if (null != m_SpriteReward)
                m_SpriteReward.spriteName = "Coin";
        }
        else
        {
            string name = string.Empty;
            // Steps 1 to 5 each pick a format string with the goal as argument 0; any other step
            // leaves the name empty.
            switch (InData.byStep)
            {
                case 1:
                    name = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_NAME_1), InData.nGoal);
                    break;

                case 2:
                    name = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_NAME_2), InData.nGoal);
                    break;

                case 3:
                    name = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_NAME_3), InData.nGoal);
                    break;

                case 4:
                    name = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_NAME_4), InData.nGoal);
                    break;

                case 5:
                    name = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_NAME_5), InData.nGoal);
                    break;
            }
            SetLabelMainText(name);

            if (null != m_LabelTime)
            {
                // Reaching or passing the goal counts as complete; the bracketed hex codes are
                // NGUI color tags, each closed by [-].
                if (InData.nNow >= InData.nGoal)
                {
                    m_LabelTime.text = "[CDAC00FF]" + ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_COMPLETE) + "[-]";
                }
                else
                {
                    m_LabelTime.text = "[888888FF]" + Util.GetStringItemRemainTime(InData.nRemainSecond, false) + "[-]";
                }
            }

            if (null != m_ProgressBar)
            {
                // Fraction of the goal, so 3 of 10 gives 0.3.
                m_ProgressBar.value = (float)InData.nNow / (float)InData.nGoal;
            }

            if (null != m_LabelArchieve)
            {
                m_LabelArchieve.text = InData.nNow.ToString() + " / " + InData.nGoal.ToString();
            }

            SetReward(InData.byItemType, InData.nItemCount);
        }
    }
    #endregion

    /// <summary>
    /// Both reward widgets are needed; if either is missing, nothing changes.
    /// </summary>
    void SetReward(byte InType, int InCount)
    {
        if (null == m_LabelReward || null == m_SpriteReward)
        {
            return;
        }

        // N0 adds group separators and no decimals, so 12000 shows as 12,000 in an English
        // culture.
        m_LabelReward.text = string.Format("{0:N0}", InCount);
        if (InType == (byte)ItemDefine.enItemType.Coin)
        {
            m_SpriteReward.spriteName = "Coin";
        }
        else if (InType == (byte)ItemDefine.enItemType.Dia || InType == (byte)ItemDefine.enItemType.UserQuestDia)
        {
            m_SpriteReward.spriteName = "Dia";
        }
        else
        {
            // Other reward types show "0" and keep the previous sprite name.
            m_LabelReward.text = "0";
        }

        // 코인텍스쳐를 레이블 뒤로 붙임
        Vector3 spriteRewardPos = m_LabelReward.transform.localPosition;
        // The icon moves left of the label by its printed width plus 5; a label at x 100 with
        // width 40 puts the icon at 55.
        spriteRewardPos.x = spriteRewardPos.x - (m_LabelReward.printedSize.x + 5.0f);
        m_SpriteReward.transform.localPosition = spriteRewardPos;
    }
}
