/*
 * Shows a loading progress bar and clamps any given rate into 0..1 before applying it.
 */
using UnityEngine;

public class HUDLoadingBar : UIBase
{
	[SerializeField]
	private	UIProgressBar	m_ProgressBar;

	private void	OnDestroy()
	{
		m_ProgressBar = null;
	}

	public void		SetProgressValue(float InRate)
	{
		if(null == m_ProgressBar)
		{
			return;
		}
		m_ProgressBar.value = Mathf.Clamp(InRate, 0.0f, 1.0f);
	}
}
