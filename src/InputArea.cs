/*
 * Submits typed text to a text list: it strips NGUI symbols, drops empty input, replaces flagged
 * words through BadWordsManager, appends the result, then clears and deselects the input.
 */
using UnityEngine;

public class InputArea : MonoBehaviour
{
	public UITextList	m_TextList;
	private UIInput		m_Input;


	// Use this for initialization
	void Awake ()
    {
		m_Input = GetComponent<UIInput>();
	}

	void OnDestroy()
	{	}
	
	
	public void Submit ()
	{
		if ( m_TextList == null ) return;

		string text = NGUIText.StripSymbols(m_Input.value);
		if (string.IsNullOrEmpty(text)) return;
		
		if (ClassSingleton<BadWordsManager>.Instance.IsBad(text))
		{
			text = ClassSingleton<BadWordsManager>.Instance.MakeGood(text);
		}

		m_TextList.Add(text);

		m_Input.value = "";
		m_Input.isSelected = false;
	}
}
