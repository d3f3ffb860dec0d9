/*
 * Plays tagged clips through one AudioSource. Awake caches the SoundSet and AudioSource found on
 * the same GameObject, and PlaySound looks the tag up in the SoundSet and swaps its clip in.
 */
using UnityEngine;

public class SoundBox : UIBase
{
    //----------------------------------------------------------------
    // Private Variables
    //----------------------------------------------------------------
    private SoundSet        m_SoundSet;
    private AudioSource     m_AudioSource;

    //----------------------------------------------------------------
    // MonoBehaviour
    //----------------------------------------------------------------
    //! Awake
    void Awake()
    {
        m_SoundSet          = GetComponent<SoundSet>();
        m_AudioSource       = GetComponent<AudioSource>();
    }

    //! OnDestroy
    void OnDestroy()
    {
        m_SoundSet          = null;
        m_AudioSource       = null;
    }

    //----------------------------------------------------------------
    // Public Function
    //----------------------------------------------------------------
    //! 사운드 재생
    public void PlaySound(string InTag)
    {
        if (null != m_SoundSet && null != m_AudioSource)
        {
            SoundData soundData         = m_SoundSet.Get(InTag);
            if (null != soundData)
            {
                // Stopping first makes a new request cut off any clip already playing instead of
                // layering on it. An unknown tag or a missing component leaves the current sound
                // untouched.
                m_AudioSource.Stop();
                m_AudioSource.clip      = soundData.clip;
                m_AudioSource.Play();
            }
        }
    }
}
