/*
 * Single-line chat preview that shows the latest message in its chat colour and clears it after
 * three seconds. Each AddMessage replaces the text and restarts the timer, and Update counts the
 * timer down every frame. Clicking BtnOpen while text is shown sends an OPEN_CHATTING event.
 */
using UnityEngine;

public class ChattingPreview : UIBase
{
    [SerializeField]
    private UILabel m_LabelMessage;

    private const float MAX_LIFETIME = 3;
    private float m_LifeTime = 0;

    private void Awake()
    {
        InitEventDelegate(this, "OnClick");
    }

    private void OnDestroy()
    {
        m_LabelMessage = null;
    }

    private void Update()
    {
        if (null == m_LabelMessage)
        {
            return;
        }

        if (0 < m_LifeTime)
        {
            m_LifeTime -= Time.deltaTime;
        }

        // This also runs on every frame after expiry, keeping the label empty.
        if (0 >= m_LifeTime)
        {
            m_LabelMessage.text = string.Empty;
        }
    }

    public void AddMessage(ChatTab InType, string InMessage, TeamType InTeam = TeamType.LAST)
    {
        if (null == m_LabelMessage)
        {
            return;
        }

        string colorString = GlobalValue.GetChattingColor(InType, InTeam);

        // "[-]" closes the NGUI colour tag opened by colorString.
        m_LabelMessage.text = colorString + InMessage + "[-]";
        m_LifeTime = MAX_LIFETIME;
    }

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[ChattingPreview] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "BtnOpen":
                OnBtnOpen();
                break;
        }
    }

    private void OnBtnOpen()
    {
        // The click does nothing once the preview has expired and the label is empty.
        if (null == m_LabelMessage || true == string.IsNullOrEmpty(m_LabelMessage.text))
        {
            return;
        }
        
        ClassSingleton<EventController>.Instance.SendEventMessage(EEventType.OPEN_CHATTING, null);
    }
}
