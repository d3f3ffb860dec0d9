/*
 * Load page menu that adds no members of its own to UIBase.
 */
using UnityEngine;

public class MenuLoadPage : UIBase
{
}
