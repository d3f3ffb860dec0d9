/*
 * Holds one popup request: message text, button labels, a one- or two-button flag, and OK and hide
 * callbacks with an optional argument object.
 */
using System;
using UnityEngine;

class Message
{
	public Action m_OKFunction;
	public Action<System.Object> m_OKFunction1;
	public Action m_HideFunction;
	public Action<System.Object> m_HideFunction1;
	public bool m_bTwoBtn;
	public string m_Message;
	public string m_OKBtnText;
	public string m_CloseBtnText;
	public System.Object m_CallbackObj;

	~Message()
	{
		m_OKFunction = null;
		m_OKFunction1 = null;
		m_HideFunction = null;
		m_HideFunction1 = null;
		m_CallbackObj = null;
	}
}
