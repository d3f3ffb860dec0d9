/*
 * Load page progress bar whose only input is SetProgressValue.
 */
using UnityEngine;

public class MenuLoadPageCenter : UIBase
{
    [SerializeField]
    private UIProgressBar   m_ProgressBar;

    void OnDestroy()
    {

        m_ProgressBar = null;
    }

    public void SetProgressValue(float InRate)
    {
        if (null == m_ProgressBar)
            return;

        // The rate is clamped to 0..1, so for example 1.3 fills the bar and -0.2 empties it.
        m_ProgressBar.value = Mathf.Clamp(InRate, 0, 1);
    }
}
