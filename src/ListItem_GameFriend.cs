/*
 * Declares a list item type that adds no members to ListItemBase.
 */
using UnityEngine;

public class ListItem_GameFriend : ListItemBase
{
}
