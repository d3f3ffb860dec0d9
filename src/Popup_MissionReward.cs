/*
 * Announces a completed mission step and its reward. Set stores the server data, formats the title
 * with the step number, hides the description on the final step, and picks the reward text and
 * sprite by item type. RefreshLabel runs Set again with the stored data, so a language change
 * reformats every label. The confirm and close buttons both close the popup.
 */
using UnityEngine;

public class Popup_MissionReward : PopupBase
{
    [SerializeField]
    private UISprite                      m_SpriteMask;
    [SerializeField]
    private UISprite                      m_SpriteShadow;
    [SerializeField]
    private UILabel                       m_LabelTitle;
    [SerializeField]
    private UILabel                       m_LabelDesc;
    [SerializeField]
    private UILabel                       m_LabelReward;
    [SerializeField]
    private UISprite                      m_SpriteReward;

    private ShareType.S_POPUP_MISSION_COMPLETE m_Data;

    // ------------------------------------------------------------
    private void Awake()
    {
        // OnClick is passed by its name as a string, so the two must stay in step.
        InitEventDelegate(this, "OnClick");
    }

    // ------------------------------------------------------------
    private void Start()
	{
        Util.ArrangeBackground(m_SpriteMask);
        Util.ArrangeBackgroundHorizon(m_SpriteShadow, 374);
    }

	// ------------------------------------------------------------
	protected override void OnDestroy()
    {
        m_SpriteMask            = null;
        m_SpriteShadow          = null;
        m_LabelTitle            = null;
        m_LabelDesc             = null;
        m_LabelReward           = null;
        m_SpriteReward          = null;

        base.OnDestroy();
    }

    // ------------------------------------------------------------
    // 
    // ------------------------------------------------------------
    public void Set(ShareType.S_POPUP_MISSION_COMPLETE InData)
    {
        m_Data = InData;

        if (null != m_LabelTitle)
        {
            m_LabelTitle.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_COMPLETE_STEPS), m_Data.byStep);
        }

        if (null != m_LabelDesc)
        {
            // The description stays visible on every step except the maximum one.
            m_LabelDesc.enabled = !m_Data.bMaxStep;
        }

        SetReward(m_Data.byItemType, m_Data.nItemCount);
    }

    private void SetReward(byte InType, int InCount)
    {
        // If either reward widget is missing, the reward update is skipped.
        if (null == m_LabelReward || null == m_SpriteReward)
        {
            return;
        }

        // Coin gets the coin text and the "Coin" sprite, while Dia and UserQuestDia share the dia
        // text and the "Dia" sprite; for example, type Dia with count 30 puts 30 into the dia
        // text.
        if ((byte)ItemDefine.enItemType.Coin == InType)
        {
            m_LabelReward.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_REWARD_COIN), InCount);
            m_SpriteReward.spriteName = "Coin";
        }
        else if ((byte)ItemDefine.enItemType.Dia == InType || (byte)ItemDefine.enItemType.UserQuestDia == InType)
        {
            m_LabelReward.text = string.Format(ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CF1_MISSION_REWARD_DIA), InCount);
            m_SpriteReward.spriteName = "Dia";
        }
        else
        {
            // Any other type shows "0" and leaves the sprite name unchanged.
            m_LabelReward.text = "0";
        }
    }

    // ------------------------------------------------------------
    public void OnClose()
    {
        Close();
    }

    // ------------------------------------------------------------
    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[Popup_MissionReward] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            // Both buttons close the popup; other button names are ignored.
            case "ConfirmBtn":
            case "Closebtn":
                OnClose();
                break;
        }
    }

    public override void RefreshLabel()
    {
        Set(m_Data);
    }
}
