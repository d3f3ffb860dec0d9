/*
 * Gacha center panel; its constructor and Unity callbacks do nothing.
 */
using UnityEngine;
using Nettention.Proud;
using DuplicationTables;

public class Shop_GachaCenter : UIBase
{
    public Shop_GachaCenter()
    {

    }

    void Awake()
    {

    }

    void OnDisable()
    {

    }
}
