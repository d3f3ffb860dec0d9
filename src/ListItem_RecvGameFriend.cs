/// <summary>
/// Row type for received game friends, with no members beyond ListItemBase.
/// </summary>
public class ListItem_RecvGameFriend : ListItemBase
{
}
