/*
 * Empty UIBase subclass; all its behavior comes from UIBase.
 */
using UnityEngine;

public class ItemThumbnailcard : UIBase
{
}
