/*
 * Plain data holder with a single public integer index field.
 */
using UnityEngine;
using LitJson;
using Nettention.Proud;

public class FriendListDB
{
    public int m_Index;
}
