/*
 * Keeps one on-screen checkbox in step with the FireStop player preference: Start finds a child
 * UIChecker, hooks its press event and shows the stored value, and each press flips both the box
 * and the stored value.
 */
using System;
using UnityEngine;

public class HUDFireStopToggle : UIBase
{
    private	UIChecker	m_Checker;

    public HUDFireStopToggle() {}

	private void	Start()
	{
		m_Checker = gameObject.GetComponentInChildren<UIChecker>();
		if(null != m_Checker)
		{
			UIEventListener.Get(m_Checker.gameObject).onPress = OnPressChecker;

			// The preference is kept as an int, and a missing key reads as 0, so the box starts
			// unchecked.
			bool firestop = Convert.ToBoolean(PlayerPrefs.GetInt(PlayerPrefsProp.FireStop, 0));
			m_Checker.OnCheck(firestop);
		}
	}

	private void	OnDestroy()
	{
		m_Checker = null;
	}

	public void		OnPressChecker(GameObject InSender, bool InPressed)
	{
		if(null == InSender)
		{
			return;
		}

		UIChecker checker = InSender.GetComponent<UIChecker>();
		if(null == checker)
		{
			return;
		}

		bool check = checker.IsChecked();
		// Only the press-down event toggles; the release is ignored, so one tap flips once.
		if(true == InPressed)
		{
			if(true == check)
			{
				checker.OnCheck(false);

				PlayerPrefs.SetInt(PlayerPrefsProp.FireStop, 0);
			}
			else
			{
				checker.OnCheck(true);

				PlayerPrefs.SetInt(PlayerPrefsProp.FireStop, 1);
			}
		}
	}

	public bool		IsCheck()
	{
		if(null != m_Checker)
		{
			return m_Checker.IsChecked();
		}
		return false;
	}
}
