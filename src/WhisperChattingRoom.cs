/// <summary>
/// The whisper room view of the chat panel, shown in place of the normal chat; its room list
/// (WhisperRoomListPanel) refreshes itself when shown.
/// </summary>
public class WhisperChattingRoom : UIBase
{
}
