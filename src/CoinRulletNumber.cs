/*
 * Animates one reel of a rolling-digit display with three labels that scroll down on every fixed
 * step and wrap back to the top carrying the next digit. RulletInit sets the start and target
 * digits and resets positions and alpha. RulletStart sets the reel moving, and OnRulletStop arms
 * it to stop. FixedUpdate halts the reel once the target digit passes through the stop window at
 * the center, then the CountPosFix coroutine eases the labels back to their base positions with a
 * 10-unit drop. The fade-out methods and OnSkip cancel the running coroutines, and OnSkip jumps
 * straight to the final state. Callers poll m_IsCountStopComplete through GetCountStopComplete.
 */
using UnityEngine;
using System.Collections;

public class CoinRulletNumber : MonoBehaviour
{
	[SerializeField]
	private UILabel m_NumberTop;	
	[SerializeField]
	private UILabel m_NumberCenter;	
	[SerializeField]
	private UILabel m_NumberBottom;	
	
	[SerializeField]
	private int m_Digit;
	
	private Transform m_NumTopTrans;
	private Transform m_NumCenterTrans;
	private Transform m_NumBottomTrans;
	
	/// <summary>
	/// True while the reel is stopped; FixedUpdate does nothing as long as it is true.
	/// </summary>
	private bool m_IsCountStopComplete = true;
	private bool m_IsStopRullet = false;
	private bool m_IsSkip = false;
	
	private int m_TopNumber = 1;
	private int m_CenterNumber = 0;
	private int m_BottomNumber = 9;
	/// <summary>
	/// -1 means no target is set; OnSkip then hides all three labels.
	/// </summary>
	private int m_TargetNumber = -1;
	private int m_CurCircleCount = 0;
	/// <summary>
	/// With a value of 1, the reel stops the first time the target digit enters the stop window
	/// after OnRulletStop.
	/// </summary>
	private const int m_NumberCircleCount = 1;
	
	/// <summary>
	/// Every label moves down by 60 units each fixed step.
	/// </summary>
	private Vector3 m_RulletSpeed = new Vector3(0.0f, 60.0f, 0.0f);
	private Vector3 m_BaseTopYPosition = new Vector3(0.0f, 160.0f, 0.0f);	
	private Vector3 m_BaseBottomYPosition = new Vector3(0.0f, -160.0f, 0.0f);	
	private Vector3 m_BaseYGap = new Vector3(0.0f, 0.0f, 0.0f);
	
	private Vector3 m_BaseTopLocalPos;
	private Vector3 m_BaseCenterLocalPos;
	private Vector3 m_BaseBottomLocalPos;
	
	private Coroutine m_CoFixCount = null;
	
	private Coroutine m_CoFadeOut = null;
	
	void OnDestroy() 
	{
		m_NumberTop = null;
		m_NumberCenter = null;
		m_NumberBottom = null;
		m_NumTopTrans = null;
		m_NumCenterTrans = null;	
		m_NumBottomTrans = null;
		
		m_CoFixCount = null;
	}
	
	void Awake() 
	{
		m_NumTopTrans= m_NumberTop.transform;
		m_NumCenterTrans = m_NumberCenter.transform;
		m_NumBottomTrans= m_NumberBottom.transform;
		
		m_BaseTopLocalPos= m_NumTopTrans.localPosition;
		m_BaseCenterLocalPos= m_NumCenterTrans.localPosition	;
		m_BaseBottomLocalPos= m_NumBottomTrans.localPosition	;
		// The gap is 160-(-160)=320 on y, the distance a label jumps up when it falls below -160.
		m_BaseYGap = m_BaseTopYPosition - m_BaseBottomYPosition;
		
	}
	
	void FixedUpdate() 
	{
		if(m_IsCountStopComplete)
			return;
		
		m_NumTopTrans.localPosition = m_NumTopTrans.localPosition - m_RulletSpeed;
		m_NumCenterTrans.localPosition = m_NumCenterTrans.localPosition - m_RulletSpeed;
		m_NumBottomTrans.localPosition = m_NumBottomTrans.localPosition - m_RulletSpeed;
		
		// Example: a label at y=-100 moves to -160, which is not below the limit; on the next step
		// it reaches -220 and jumps to +100. The top label then shows the center digit plus one,
		// so 4 becomes 5 and 9 wraps to 0.
		if(m_BaseBottomYPosition.y > m_NumTopTrans.localPosition.y)
		{
			m_NumTopTrans.localPosition += m_BaseYGap;
			m_TopNumber = m_CenterNumber + 1;
			if(9 < m_TopNumber)
				m_TopNumber = 0;
			
			m_NumberTop.text = m_TopNumber.ToString();
			
		}
		
		if(m_BaseBottomYPosition.y > m_NumCenterTrans.localPosition.y)
		{
			m_NumCenterTrans.localPosition += m_BaseYGap;	
			
			m_CenterNumber = m_BottomNumber + 1;
			if(9 < m_CenterNumber)
				m_CenterNumber = 0;
			
			m_NumberCenter.text = m_CenterNumber.ToString();
			
		}			
		
		if(m_BaseBottomYPosition.y > m_NumBottomTrans.localPosition.y)
		{
			m_NumBottomTrans.localPosition += m_BaseYGap;			

			m_BottomNumber = m_TopNumber + 1;
			if(9 < m_BottomNumber)
				m_BottomNumber = 0;
			
			m_NumberBottom.text = m_BottomNumber.ToString();	
			
		}				
		
		
		if(m_IsStopRullet &&
		   m_CenterNumber == m_TargetNumber)
		{
			// The stop window is the range (-60, 0] for the center label's y. Because the window
			// is exactly one 60-unit step wide, the label lands in it once on each pass.
			if(0.0f >= m_NumCenterTrans.localPosition.y)
			{
				if(-m_RulletSpeed.y < m_NumCenterTrans.localPosition.y)
				{
					m_CurCircleCount ++;
					
					if(m_NumberCircleCount == m_CurCircleCount)
					{
						RulletStop();
					}
				}
			}
		}
	}
	
	public void RulletInit(int Digit, int startNum ,int targetNum)
	{
		m_IsStopRullet = false;	
		m_IsSkip = false;
		m_IsCountStopComplete = true;
		m_TargetNumber = targetNum;
		m_CurCircleCount = 0;
		m_Digit = Digit;
		// Example: startNum 0 gives the digits 9, 0, 1, and startNum 9 gives 8, 9, 0.
		m_TopNumber = startNum - 1;
		m_CenterNumber = startNum;
		m_BottomNumber = startNum + 1;
		
		if(m_TopNumber == -1)
			m_TopNumber = 9;
		if(m_BottomNumber == 10)
			m_BottomNumber = 0;
		
		m_NumberTop.text = m_TopNumber.ToString();
		m_NumberCenter.text = m_CenterNumber.ToString();
		m_NumberBottom.text = m_BottomNumber.ToString();
		
		m_NumTopTrans.localPosition = m_BaseTopLocalPos;
		m_NumCenterTrans.localPosition = m_BaseCenterLocalPos;
		m_NumBottomTrans.localPosition = m_BaseBottomLocalPos;	
		
		
		m_NumberTop.alpha = 1.0f;
		m_NumberCenter.alpha = 1.0f;
		m_NumberBottom.alpha = 1.0f;
		
		
	}
	
	public void RulletStart()
	{
		m_IsCountStopComplete = false;	
	}
	
	private void RulletStop()
	{
		m_IsCountStopComplete = true;
		m_CurCircleCount = 0;
		
		if(null != m_CoFixCount)
			StopCoroutine (m_CoFixCount);
		
		m_CoFixCount = StartCoroutine(CountPosFix());
	}
	
	IEnumerator CountPosFix()
	{		
		
		// The labels start 10 units below base and lerp back using time*3, reaching base at about
		// 0.33s. The loop runs to 0.34s and then snaps the labels exactly to base.
		Vector3 effectGap = new Vector3(0.0f, -10.0f, 0.0f);
		Vector3 topPos = m_BaseTopLocalPos + effectGap;
		Vector3 centerPos = m_BaseCenterLocalPos + effectGap;
		Vector3 bottomPos = m_BaseBottomLocalPos + effectGap;
		
		float time = 0.0f;
		while(0.34f > time)
		{
			time += Time.deltaTime;
			m_NumTopTrans.localPosition = Vector3.Lerp(topPos, m_BaseTopLocalPos, time*3.0f);
			m_NumCenterTrans.localPosition = Vector3.Lerp(centerPos, m_BaseCenterLocalPos, time*3.0f);
			m_NumBottomTrans.localPosition = Vector3.Lerp(bottomPos, m_BaseBottomLocalPos, time*3.0f);
			
			// A skip ends the coroutine early; OnSkip has already restored the base positions.
			if(m_IsSkip)
				yield break;
			
			yield return true;
		}
		
		m_NumTopTrans.localPosition = m_BaseTopLocalPos;
		m_NumCenterTrans.localPosition = m_BaseCenterLocalPos;
		m_NumBottomTrans.localPosition = m_BaseBottomLocalPos;
	}	
	
	IEnumerator WholeFadeOut(float fadeOutTime)
	{
		float curTime = 0.0f;
		while(curTime < fadeOutTime)
		{
			if(m_IsSkip)
				yield break;
			
			curTime += Time.deltaTime;
			// Alpha falls linearly from 1 to 0. With a fadeOutTime of 0 the loop never runs and
			// alpha is set to 0 at once.
			float alpha = (fadeOutTime-curTime)/(fadeOutTime);
			m_NumberTop.alpha = alpha;
			m_NumberCenter.alpha = alpha;
			m_NumberBottom.alpha = alpha;
			
			yield return true;
		}
		
		m_NumberTop.alpha = 0.0f;
		m_NumberCenter.alpha = 0.0f;
		m_NumberBottom.alpha = 0.0f;
	}	
	
	/// <summary>
	/// Fades only the top and bottom labels, so the center digit stays fully visible.
	/// </summary>
	IEnumerator NoneCenterFadeOut(float fadeOutTime)
	{
		float curTime = 0.0f;
		while(curTime < fadeOutTime)
		{
			if(m_IsSkip)
				yield break;
			
			curTime += Time.deltaTime;
			float alpha = (fadeOutTime-curTime)/(fadeOutTime);
			m_NumberTop.alpha = alpha;
			m_NumberBottom.alpha = alpha;
			
			yield return true;
		}
		
		m_NumberTop.alpha = 0.0f;
		m_NumberBottom.alpha = 0.0f;
	}		
	
	public void FadeOutWhole(float fadeOutTime)
	{		
		// The settle coroutine is stopped so it cannot keep moving the labels during the fade.
		if(null != m_CoFixCount)
			StopCoroutine (m_CoFixCount);
		
		if(null != m_CoFadeOut)
			StopCoroutine (m_CoFadeOut);
		
		m_CoFadeOut = StartCoroutine(WholeFadeOut(fadeOutTime));
	}
	
	public void FadeOutNoneCenter(float fadeOutTime)
	{
		if(null != m_CoFixCount)
			StopCoroutine (m_CoFixCount);
		
		if(null != m_CoFadeOut)
			StopCoroutine (m_CoFadeOut);
		
		m_CoFadeOut = StartCoroutine(NoneCenterFadeOut(fadeOutTime));
	}
	
	public void OnSkip()
	{
		m_IsSkip = true;
		
		m_IsCountStopComplete = true;
		m_CurCircleCount = 0;
		
		if(null != m_CoFixCount)
			StopCoroutine (m_CoFixCount);
		
		if(null != m_CoFadeOut)
			StopCoroutine (m_CoFadeOut);
		
		// With a target set, only the target digit stays visible at the center. Afterwards the
		// target is reset to -1, so a second skip hides all three labels.
		if(-1 == m_TargetNumber)
		{
			m_NumberTop.alpha = 0.0f;
			m_NumberCenter.alpha = 0.0f;
			m_NumberBottom.alpha = 0.0f;
		}
		else
		{
			m_NumberCenter.text = m_TargetNumber.ToString();
			m_TargetNumber = -1;
			m_NumberTop.alpha = 0.0f;
			m_NumberBottom.alpha = 0.0f;
		}
		
		m_NumTopTrans.localPosition = m_BaseTopLocalPos;
		m_NumCenterTrans.localPosition = m_BaseCenterLocalPos;
		m_NumBottomTrans.localPosition = m_BaseBottomLocalPos;
	}
	
	/// <summary>
	/// This only arms the stop; FixedUpdate stops the reel when the target digit reaches the
	/// center.
	/// </summary>
	public void OnRulletStop()
	{
		m_IsStopRullet = true;
	}
	
	public bool GetCountStopComplete()
	{
		return m_IsCountStopComplete;
	}
}
