using UnityEngine;

#pragma warning disable 1591

/// <summary>
/// MenuShop.
/// </summary>
public class MenuShop : UIBase
{
}

//===============================================================================
#pragma warning restore 1591
