/*
 * Empty UI panel class that adds no members to UIBase.
 */
using UnityEngine;
using Nettention.Proud;
using LitJson;

public class GameFriendListPanel : UIBase
{
    
}
