/*
 * Base scroll view with a receiver object and an overridable selection hook.
 */
using UnityEngine;

public class ScrollViewBase : MonoBehaviour 
{
	public GameObject m_Receiver;

	public virtual void OnSelectedItem( ListItemBase InItem )
	{}
}
