/*
 * Popup whose OnClose and Hide both just call the base Close.
 */
using UnityEngine;

public class Popup_ServerDropList : PopupBase {
	void	OnClose()
	{
		Close();
	}
	
	public void		Hide()	{
		OnClose();
	}
}
