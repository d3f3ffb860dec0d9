/*
 * Shows a kick notice with a single close button. SetInfo writes the message into the label and
 * stores a callback, which Hide invokes once before closing. SetInfo should run before the popup
 * is shown so that the text and callback are in place; without it, Hide only closes.
 */
#pragma warning disable 414, 219
using UnityEngine;

public class PopupKick : PopupBase
{
    [SerializeField]
    private UISprite m_SpriteMask;

    [SerializeField]
    private UILabel m_LabelInfo;

    private System.Action           m_CallbackFunc;

	// Use this for initialization
	void Start ()
    {
        InitEventDelegate(this, "OnClick");
    }
	
	void Update ()
    {
	}

    protected override void Open()
    {
        // The background mask is arranged on each open, not once at start.
        Util.ArrangeBackground(m_SpriteMask);
        base.Open();
    }

    protected override void OnDestroy()
    {
        m_SpriteMask            = null;
        m_LabelInfo             = null;
        m_CallbackFunc          = null;

        base.OnDestroy();
    }

    public void Hide()
    {
        // With no stored callback, closing goes ahead without notifying anyone.
        if(null != m_CallbackFunc)
        {
            m_CallbackFunc.Invoke();
        }
        Close();
    }

    public void SetInfo(string InInfo, System.Action InFunc)
    {
        if (null != m_LabelInfo)
        {
            m_LabelInfo.text = InInfo;
        }
        
        // A later SetInfo replaces an earlier callback, so only the latest one runs on Hide.
        m_CallbackFunc = InFunc;
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PopupQuickJoin] OnClick." + UIButton.current.name);

        switch(UIButton.current.name)
        {
            case "BtnClose":
                // The close button goes through Hide, so the SetInfo callback runs on
                // this path.
                Hide();
                break;
        }
    }
}
