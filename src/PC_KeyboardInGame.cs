/*
 * Keeps the in-game key binding panel in step with OptionData. On enable it reloads options and,
 * once the scene's UI has loaded, writes each key's name into the label at that key's PCKeyboard
 * index. Any clicked button not handled by name is looked up as a key name, and a match opens the
 * key input UI on that key's label. CloseBtn saves options and hides the panel, and
 * BtnResetKeyboard calls ResetKeyboard and then redraws the labels.
 */
using UnityEngine;


public class PC_KeyboardInGame : UIBase
{
    [SerializeField]
    UILabel[] m_LabelKeyboard = null;

    void Awake()
    {
        InitEventDelegate(this, "OnClick");
    }

    void OnEnable()
    {
        OptionData.Instance.Load();
        // With no scene, or before its UI has loaded, options are still reloaded but the labels
        // are left as they were.
        if (null == ClassSingleton<GameDocument>.Instance.GetScene()
            || false == ClassSingleton<GameDocument>.Instance.GetScene().isLoadedUI)
        {
            return;
        }
        InitKeyboardUI();
    }

    void OnDestroy()
    {
        Util.DestroyArray(ref m_LabelKeyboard);
    }

    void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }
        Logger.on("[PC_KeyboardInGame] OnClick." + UIButton.current.name);

        switch (UIButton.current.name)
        {
            case "CloseBtn":
                {
                    OptionData.Instance.Save();

                    if (null != UIManager.Instance.GetPC_KeyboardInGame())
                    {
                        UIManager.Instance.GetPC_KeyboardInGame().SetVisible(false);
                    }
                }
                break;

            case "BtnResetKeyboard":
                {
                    OptionData.Instance.ResetKeyboard();
                    RefreshKeyboardUI();
                    break;
                }

            default:
                {
                    // Any other button name is treated as a possible key name.
                    CheckKeyboard(UIButton.current.name);

                }
                break;
        }
    }

    void CheckKeyboard(string InPCKeyboardName)
    {
        // LAST comes back for a name with no matching key, and in that case nothing opens.
        PCKeyboard pcKey = OptionData.Instance.GetPCKeyboard(InPCKeyboardName);

        // 정상 값이 아닐 경우 예외찾기.
        if (PCKeyboard.LAST == pcKey)
        {
            return;
        }

        // assign keyboard 정리.
        // 설정 창의 keyUI, keyboard 기호 표시
        if (null != UIManager.Instance.GetKeyInput() &&
            null != m_LabelKeyboard &&
            (int)pcKey < m_LabelKeyboard.Length)
        {
            // The key's enum value doubles as the label index, so the label array must follow
            // PCKeyboard order.
            UIManager.Instance.GetKeyInput().SetLabel(m_LabelKeyboard[(int)pcKey], pcKey);
            UIManager.Instance.GetKeyInput().SetVisible(true);
        }
    }

    /// <summary>
    /// Fills labels for the smaller of LAST and the label count. For example, with 5 labels only
    /// keys 0 to 4 are written.
    /// </summary>
    void InitKeyboardUI()
    {
        if (null == m_LabelKeyboard)
        {
            return;
        }
        // PCHub와 InGame 두군데서 사용해야함.
        int tmpCount = m_LabelKeyboard.Length;


        //현재 입력된 keyboard로 치환
        for (int tmpInt = 0; tmpInt < (int)PCKeyboard.LAST; ++tmpInt)
        {
            if (tmpCount <= tmpInt)
            {
                break;
            }
            m_LabelKeyboard[tmpInt].text = OptionData.Instance.GetKeyDataName((PCKeyboard)tmpInt);
        }
    }
    public void RefreshKeyboardUI()
    {
        InitKeyboardUI();
    }



}//class PC_KeyboardInGame : UIBase
