/*
 * Lobby side menu of toggle buttons, one of which can be set as the home button.
 */
using UnityEngine;

public class MenuLobbyLeft : UIBase
{
    [SerializeField]
    private UIToggle[]  m_LobbyBtns     = null;

    // Use this for initialization
    void Awake()
    {
        InitEventDelegate(ClassSingleton<GameDocument>.Instance.GetScene(), "OnClick");
    }

    void OnDestroy()
    {
        Util.DestroyArray<UIToggle>(ref m_LobbyBtns);
    }

    /// <summary>
    /// Sets every toggle to off; the second argument is passed through to UIToggle.Set.
    /// </summary>
    public void SetAllUnActiveBtn()
    {
        for (int i = 0; i < m_LobbyBtns.Length; i++)
        {
            m_LobbyBtns[i].Set(false, true);
        }
    }

    public void SetHomeBtn()
    {
        SetAllUnActiveBtn();
        // LOBBY_BTN.HOME is used as the array index, so the serialized order of m_LobbyBtns must
        // match that enum.
        m_LobbyBtns[(int)LOBBY_BTN.HOME].value = true;
    }
}
