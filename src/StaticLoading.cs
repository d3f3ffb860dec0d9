/*
 * Loading screen that shows a progress bar with a percentage label over a background picture
 * chosen at random for the current language. Each OnEnable stops any texture coroutine still
 * running and starts a new one, so only one swap is in progress at a time. Callers push progress
 * through SetProgressValue, which does nothing while isLocked is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--------------------------------------------------------------------------------------------------
//@brief	PVE 게임 대기 페이지
//--------------------------------------------------------------------------------------------------

public class StaticLoading : UIBase
{
	[SerializeField]
	private UIProgressBar	m_ProgressBar = null;
	[SerializeField]
	private UILabel			m_ProgressLabel = null;
	[SerializeField]
	private UITexture		m_LoadingTexture = null;

	private Coroutine		m_Coroutine = null;

	//--------------------------------------------------------------------------------------------------
	void OnDestroy()
	{
		m_ProgressBar = null;
		m_ProgressLabel = null;
		m_LoadingTexture = null;

		return;
	}

    void OnEnable()
    {
		if (null != m_Coroutine) 
		{
			StopCoroutine(m_Coroutine);
		}

		m_Coroutine = StartCoroutine(ChangeTexture());
	}

	IEnumerator ChangeTexture()
	{
		// Integer Random.Range excludes the maximum, so the number is 1, 2 or 3; a 2 gives
		// loadingback2_ followed by the language string.
		int nTextureNumber = Random.Range(1, 4);

		string strTextureName = string.Format("loadingback{0}_{1}",
			   nTextureNumber, ClassSingleton<LanguageManager>.Instance.GetLanguageTypeString());

		Texture feedTexture = ResourceLoader.Instance.Get<Texture>("Static", "/LoadingPage/" + strTextureName);

        // The texture stays hidden while it is swapped and is shown again one frame later, after
        // the yield.
        m_LoadingTexture.gameObject.SetActive(false);
        m_LoadingTexture.mainTexture = feedTexture;

        yield return true;

        m_LoadingTexture.gameObject.SetActive(true);
        // Clearing the handle tells the next OnEnable there is no coroutine left to stop.
        m_Coroutine = null;
		
		Util.ArrangeBackground(m_LoadingTexture);
	}

	public bool isLocked { get; set; }

    //--------------------------------------------------------------------------------------------------
    public void SetProgressValue(float InRate)
	{
		// While isLocked is true, the bar and the label keep their last values.
		if (null == m_ProgressBar || isLocked) { return; }

		if (m_ProgressBar.value > InRate)
		{
			m_ProgressBar.value = InRate;
		}

		m_ProgressBar.value = InRate;
		
		// P1 multiplies by 100 with one decimal, so a rate of 0.456 shows as 45.6 with a
		// culture-dependent percent sign.
		m_ProgressLabel.text = string.Format("Loading {0:P1}", InRate);
	}
};
