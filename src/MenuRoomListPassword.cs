/*
 * Handles the room-password popup. Its Enter button stores the typed password, sends a join
 * request for the room number held in GameDocument and hides the popup, while its Close button
 * only hides the popup. Buttons are told apart by the name of UIButton.current.
 */
using Nettention.Proud;

#pragma warning disable 1591

public class MenuRoomListPassword : UIBase
{
    /// <summary>
    /// 비밀번호 입력 인풋.
    /// </summary>
    private UIInput m_InputPassword = null;

    //===============================================================================
    // Unity Override
    private void Awake()
    {
        // Takes the first UIInput under this object as the password field.
        m_InputPassword = GetComponentInChildren<UIInput>(); 

        InitEventDelegate(this, "OnClick");
    }
    //===============================================================================

    private void OnClick()
    {
        if (null == UIButton.current)
        {
            Logger.on("UIButton.current.null <- " + name);
            return;
        }

        Logger.on("[MenuRoomListPassword] OnUIClick." + UIButton.current.name);
        switch (UIButton.current.name)
        {
            case "EnterBtn":
            {
                // The password is stored before JoinRoom is called because that call reads it back
                // through GetLocalPassword.
                ClassSingleton<GameDocument>.Instance.SetLocalPassword(m_InputPassword.value);
                NetworkClient.Instance.GetProxy().JoinRoom(HostID.HostID_Server, RmiContext.SecureReliableSend, ClassSingleton<GameDocument>.Instance.GetEnterRoomNumber(), ClassSingleton<GameDocument>.Instance.GetLocalPassword());
                UIManager.Instance.GetMenuRoomListPassword().SetVisible(false);
            }
            break;

            case "CloseBtn":
            {
                UIManager.Instance.GetMenuRoomListPassword().SetVisible(false);
            }
            break;
        }
    }
}

#pragma warning restore 1591
