/*
 * Shows a popup that animates a gained coin amount as a row of spinning digit roulettes, stops
 * them one at a time, slides the row and then plays a title animation. Show splits the amount into
 * decimal digits and registers the popup, and Open picks the normal or jackpot clips and starts
 * the CoinFx coroutine. CoinFx checks m_bSkip after its waits, so Skip can cut the sequence short
 * by jumping straight to the final layout. OnClose works in two steps: the first call skips to the
 * end and the next one hides the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_CoinEffect : PopupBase
{
    [SerializeField]
    private Animation	    m_CoinAnimation		    = null;
    [SerializeField]
    private CoinRulletNumber[] m_CoinRulletNumbers  = null;
    [SerializeField]
    private UIGrid          m_CoinGrid             = null;
    [SerializeField]
    private GameObject      m_CoinTitleObj         = null;

    private List<int>   m_CoinValues                = new List<int>();  // 획득 코인
    
    /// <summary>
    /// Reset by Show and set by Skip. CoinFx stops at its next check when it is set, and OnClose
    /// reads it to choose between skipping and hiding.
    /// </summary>
    private bool        m_bSkip                     = false;
    private bool        m_bJackPot                  = false;
    /// <summary>
    /// Count of decimal digits in the gained amount, for example 3 for 305. It decides which
    /// roulettes keep a digit and how far the grid shifts.
    /// </summary>
    private int         m_Digit 					= 0;
    private float       m_FXAniLength               = 0.0f;
    private float       m_FXTitleAniLength          = 0.0f;
    private float       m_AniLength                 = 0f;
    /// <summary>
    /// Starts from the normal clip names, but Open overwrites both names on every opening.
    /// </summary>
    private string	    m_CurAniName				= m_NormalAni;
    private string	    m_CurTitleAniName		    = m_NormalAniTitle;
    private Coroutine   m_CoinFxCoroutine           = null;
    private Coroutine   m_AniSkipCoroutine          = null;
    private Transform   m_CoinGridTrans             = null;

    private Vector3     m_CoinBasePos               = Vector3.zero;
    private Vector3     m_CoinGapPos                = Vector3.zero;

    const string		m_NormalAni		            = "CoinEffect_Normal";
    const string		m_JackPotAni		        = "CoinEffect_JackPot";
    const string		m_NormalAniTitle	        = "CoinEffect_Normal_Title";
    const string		m_JackPotAniTitle	        = "CoinEffect_JackPot_Title";
    const float         m_CoinAniStartLength        = 0.8f;	//최초 회전 시간
    const float         m_CenterMoveTime            = 0.3f;	//센터 이동 시간

    /// <summary>
    /// Kept so that Hide can pass the amount to the common top bar.
    /// </summary>
    private int m_AddedCoin = 0;


    [SerializeField]
    private AudioSource[] m_AudioSource = null;

    /// <summary>
    /// Caches the grid's starting local position. CoinFx resets the grid to it on each run and uses
    /// it as the start point of the slide.
    /// </summary>
    private void Awake()
    {
        m_CoinGridTrans = m_CoinGrid.transform;
        m_CoinBasePos   = m_CoinGridTrans.localPosition;
    }

    protected override void OnDestroy()
    {
        m_CoinAnimation	    = null;
        m_CoinGrid          = null;
        m_CoinTitleObj      = null;

        Util.DestroyArray(ref m_CoinRulletNumbers);
        Util.DestroyList(ref m_CoinValues);

        m_CoinFxCoroutine   = null;
        m_AniSkipCoroutine  = null;
        m_CoinGridTrans     = null;

        base.OnDestroy();
    }

    public void Show(int nAddCoin, bool bJackPot)
    {
        // Amounts below 1 are ignored, so no popup is registered.
        if (1 > nAddCoin)
        {
            return;
        }

        m_AddedCoin = nAddCoin;

        m_bSkip = false;
        m_CoinValues.Clear();

        int coin = nAddCoin;
        m_Digit = 0;
        // Digits are stored ones first: 305 gives m_CoinValues [5, 0, 3] and m_Digit 3. Inner
        // zeros are kept because the loop stops only when the whole remainder reaches 0.
        while (coin != 0)
        {
            m_Digit++;
            m_CoinValues.Add(coin % 10);
            coin = coin / 10;
        }

        m_bJackPot = bJackPot;

        // Stops an effect that is still running before the popup is registered again, and Open
        // starts a fresh one.
        if (null != m_CoinFxCoroutine)
        {
            StopCoroutine(m_CoinFxCoroutine);
        }

        Regist(false, false);
    }

    protected override void Open()
    {
        base.Open();

        // Sound Start.
        PlaySound(0);

        if (true == m_bJackPot)
        {
            m_CurAniName = m_JackPotAni;
            m_CurTitleAniName = m_JackPotAniTitle;
        }
        else
        {
            m_CurAniName = m_NormalAni;
            m_CurTitleAniName = m_NormalAniTitle;
        }

        // The title stays hidden until the slide has finished, or until Skip shows it.
        m_CoinTitleObj.SetActive(false);

        if (null != m_CoinFxCoroutine)
        {
            StopCoroutine(m_CoinFxCoroutine);
        }

        m_CoinFxCoroutine = StartCoroutine(CoinFx());
    }

    private void Hide()
    {
        m_CoinTitleObj.SetActive(false);

        // The common top bar is reset with the amount only when the amount is positive and the bar
        // exists.
        if (0 < m_AddedCoin && null != UIManager.Instance.GetCommonTop())
        {
            UIManager.Instance.GetCommonTop().ResetToBeginning(false, m_AddedCoin);
        }
        // Sound Stop All.
        StopSound(-1);

        Close();
    }

    private void PlaySound(int InOrder)
    {
        StartCoroutine(CoPlaySound(InOrder));
    }

    /// <summary>
    /// Returns without playing when there are no sources or FX sound is turned off. It waits one
    /// frame, then plays only the source at index InOrder, so an index that is out of range plays
    /// nothing.
    /// </summary>
    IEnumerator CoPlaySound(int InOrder)
    {
        if(null == m_AudioSource || false == OptionData.Instance.GetPlayFXSound())
        {
            yield break;
        }

        yield return null;

        int nLength = m_AudioSource.Length;
        for (int i = 0; i < nLength; ++i) 
        {
            if(InOrder == i)
            {
                m_AudioSource[i].Play();
                break;
            }
        }

        yield break;
    }

    /// <summary>
    /// Passing -1 stops every source; any other value stops only the matching index.
    /// </summary>
    private void StopSound(int InOrder)
    {
        if(null == m_AudioSource)
        {
            return;
        }

        int nLength = m_AudioSource.Length;
        for (int i = 0; i < nLength; ++i) 
        {
            if(-1 == InOrder || InOrder == i)
            {
                m_AudioSource[i].Stop();
            }
        }
    }

    /// <summary>
    /// Returns false for a missing array or an index that is out of range, so Skip treats both
    /// cases as "not playing".
    /// </summary>
    private bool IsPlaySound(int InOrder)
    {
        if(null == m_AudioSource || 0 > InOrder || m_AudioSource.Length <= InOrder)
        {
            return false;
        }

        return m_AudioSource[InOrder].isPlaying;
    }

    private IEnumerator CoinFx()
    {
        for (int i = 0; i < m_CoinRulletNumbers.Length; ++i)
        {
            m_CoinRulletNumbers[i].gameObject.SetActive(true);

            // 추가 획득 코인과 다른 숫자
            int randomValues = UnityEngine.Random.Range(0, 10);
            // Rerolls the starting digit until it differs from the target digit, so each roulette
            // visibly spins. Slots past the last digit have no target and get -1.
            while(i < m_CoinValues.Count && randomValues == m_CoinValues[i])
            {
                randomValues = UnityEngine.Random.Range(0, 10);
            }

            if(i < m_CoinValues.Count)
            {
                m_CoinRulletNumbers[i].RulletInit(i+1, randomValues, m_CoinValues[i]);
            }
            else
            {
                m_CoinRulletNumbers[i].RulletInit(i+1, randomValues, -1);
            }
        }

        m_CoinAnimation.Play(m_CurAniName);
        m_CoinAnimation[m_CurAniName].time = 0f;
        m_CoinAnimation[m_CurTitleAniName].time = 0f;
        m_FXAniLength = m_CoinAnimation[m_CurAniName].length;
        m_FXTitleAniLength = m_CoinAnimation[m_CurTitleAniName].length;

        m_CoinGridTrans.localPosition = m_CoinBasePos;
        // Shifts x left by half a cell width for each unused roulette. For example, with 5
        // roulettes, 3 digits and a cellWidth of 40, x moves by 20 * 2 = 40.
        m_CoinGapPos = new Vector3(m_CoinGridTrans.localPosition.x - ((m_CoinGrid.cellWidth * 0.5f) * (m_CoinRulletNumbers.Length - m_Digit)), m_CoinGridTrans.localPosition.y, m_CoinGridTrans.localPosition.z);

        yield return new WaitForSeconds(0.5f);

        if (true == m_bSkip)
        {
            yield break;
        }

        for (int i = 0; i < m_CoinRulletNumbers.Length; ++i)
        {
            m_CoinRulletNumbers[i].RulletStart();
        }

        // 두 숫자 이동 시간
        yield return new WaitForSeconds(m_CenterMoveTime);		

        if (true == m_bSkip)
        {
            yield break;
        }

        int nCurDIndex = 0;
        // Stops the roulettes in index order, starting at index 0, which holds the ones digit. The
        // code waits each frame until the current roulette reports that it has stopped, and plays
        // sound 1 after each one stops.
        while(m_Digit > nCurDIndex)
        {
            // 순차적으로 숫자 돌림 멈춤
            m_CoinRulletNumbers[nCurDIndex].OnRulletStop();

            while (false == m_CoinRulletNumbers[nCurDIndex].GetCountStopComplete())
            {
                yield return true;

                if (true == m_bSkip)
                {
                    yield break;
                }
            }

            ++nCurDIndex;
            PlaySound(1);
        }

        StopSound(1);

        yield return new WaitForSeconds(0.34f);
        PlaySound(2);

        if (true == m_bSkip)
        {
            yield break;
        }
        
        // Roulettes that carry a digit use FadeOutNoneCenter over 0.5s, while unused ones fade out
        // fully in 0.1s.
        for (int i = 0; i < m_CoinRulletNumbers.Length; ++i)
        {
            if (i < m_Digit)
            {
                // 중앙 숫자는 남긴다~
                // 진해졌다가 옆으로 이동.
                m_CoinRulletNumbers[i].FadeOutNoneCenter(0.5f);
            }
            else
            {
                // 페이드 아웃
                m_CoinRulletNumbers[i].FadeOutWhole(0.1f);
            }
        }
        
        yield return new WaitForSeconds(0.5f);

        if(true == m_bSkip)
        {
            yield break;
        }

        float fTime = 0;
        // Slides the grid from the base position to the gap position over m_CenterMoveTime. On the
        // last frame fTime / m_CenterMoveTime can pass 1, but Vector3.Lerp clamps it, so the grid
        // ends exactly at m_CoinGapPos.
        while (m_CenterMoveTime > fTime)
        {
            fTime += Time.deltaTime;
            m_CoinGridTrans.localPosition = Vector3.Lerp(m_CoinBasePos, m_CoinGapPos, (fTime / m_CenterMoveTime));
            
            if (true == m_bSkip)
            {
                yield break;
            }
            
            yield return true;
        }

        m_CoinTitleObj.SetActive(true);

        // 타일틀 애니
        m_CoinAnimation.Play(m_CurTitleAniName);

        fTime = 0;
        // Waits for the full length of the title clip and then calls Skip. Skip fixes the final
        // state and sets m_bSkip, so the next OnClose hides the popup.
        while (m_FXTitleAniLength > fTime)
        {
            fTime += Time.deltaTime;

            if (true == m_bSkip)
            {
                yield break;
            }

            yield return true;
        }

        Skip();
    }

    private void Skip()
    {
        m_bSkip = true;

        // Restarts with sound 2 only when it is not already playing, which avoids replaying it
        // when the sequence reached that point naturally.
        if(false == IsPlaySound(2))
        {
            StopSound(-1);
            PlaySound(2);
        }

        for (int i = 0; i < m_CoinRulletNumbers.Length; ++i)
        {
            m_CoinRulletNumbers[i].OnSkip();
        }

        // Sets the final layout directly, because the CoinFx stages that would have produced it
        // end once m_bSkip is set.
        m_CoinGridTrans.localPosition = m_CoinGapPos;
        m_CoinTitleObj.SetActive(true);

        if (null != m_AniSkipCoroutine)
        {
            StopCoroutine(m_AniSkipCoroutine);
        }

        m_AniSkipCoroutine = StartCoroutine(AnimationSkip());
    }

    /// <summary>
    /// Setting time to the clip length and then playing jumps each clip to its last frame. The
    /// title clip is jumped one frame later than the main clip.
    /// </summary>
    private IEnumerator AnimationSkip()
    {
        m_CoinAnimation[m_CurAniName].time = m_FXAniLength;
        m_CoinAnimation.Play(m_CurAniName);

        yield return true;

        m_CoinAnimation[m_CurTitleAniName].time = m_FXTitleAniLength;
        m_CoinAnimation.Play(m_CurTitleAniName);
    }

    public void OnClose()
    {
        if(true == m_bSkip)
        {
            Hide();
        }
        else
        {
            Skip();
        }
    }

    public override void OnAndroidCancel()
    {
        OnClose();
    }
}
