/*
 * Declares an empty FriendManager class with no members.
 */
using UnityEngine;

public class FriendManager 
{
}
