/*
 * Scroll view that adds nothing to ScrollViewBase.
 */
using UnityEngine;

using Nettention.Proud;

public class ScrollView_Expiration : ScrollViewBase {
}
