/*
 * Gacha right panel, holding only an empty constructor.
 */
using UnityEngine;

public class Shop_GachaRight : UIBase
{

    public Shop_GachaRight()
    {

    }
}
