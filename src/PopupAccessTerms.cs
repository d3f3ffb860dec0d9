/*
 * Shows an access-terms popup whose buttons are all handled by one click handler that dispatches
 * on the button name. Two buttons open external documents in the browser, and cancel quits the
 * application. Okay marks the player through AccessTermsManager, starts the logo on the menu logo
 * center if one exists, and then closes the popup. Show only registers the popup with PopupBase,
 * which handles opening and closing.
 */
#pragma warning disable 414, 219
using UnityEngine;

public class PopupAccessTerms : PopupBase
{
    [SerializeField]
    private UISprite m_SpriteMask;

    private void Awake()
    {
        // Routes clicks on this popup's buttons to OnClick by method name.
        InitEventDelegate(this, "OnClick");
    }

    private void Start()
    {
        Util.ArrangeBackground(m_SpriteMask);
    }

    protected override void OnDestroy()
    {
        m_SpriteMask = null;
        base.OnDestroy();
    }

    public void Show(System.Action InCallbackFunc)
    {
        Regist();
    }

    protected override void Open()
    {
        base.Open();
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PopupAccessTerms] OnClick." + UIButton.current.name);

        // Dispatch uses the clicked button's GameObject name, so a button with any other name
        // falls through and does nothing.
        switch (UIButton.current.name)
        {
            case "AccessTerms":     Application.OpenURL("http://203.0.113.10:8088//suddenfire/20180820a_AccessTerms.txt");     break;
            case "PrivatePolicy":   Application.OpenURL("http://203.0.113.10:8088//suddenfire/PrivatePolicy.txt");     break;
            case "CancelBtn":       Application.Quit();     break;
            case "OkayBtn":
                ClassSingleton<AccessTermsManager>.Instance.DoOldbie();
                if (UIManager.Instance.GetMenuLogoCenter())
                {
                    UIManager.Instance.GetMenuLogoCenter().DoLogo();
                }
                Hide();
                break;
        }
    }

    public void Hide()
    {
        Close();
    }
}
