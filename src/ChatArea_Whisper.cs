/*
 * UI element type with no behaviour of its own beyond UIBase.
 */
using UnityEngine;

public class ChatArea_Whisper : UIBase
{
}
