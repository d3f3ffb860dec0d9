/*
 * Wraps a legacy Unity Animation component behind string tags. m_DicAnimDatas, filled by a
 * subclass's Init, maps each tag to an AnimData holding the clip, layer, wrap mode, fade length
 * and upper/lower-body flags. Sampling calls Init and then, only if the component is active and
 * enabled, runs CoSampling. CoSampling poses the model at time 0 for every clip, applies each
 * AnimData's settings to its AnimationState, stops playback and sets the done flag. After that,
 * Play, Stop, IsPlaying, IsDone and the speed methods turn a tag into its clip name and act on the
 * matching AnimationState, doing nothing or returning defaults when the tag, clip or Animation
 * component is missing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnimationSetBase : MonoBehaviour
{
    /// <summary>
    /// Null until a subclass Init creates it, and every lookup checks for null first. Keys are
    /// tags; values are the settings applied during sampling.
    /// </summary>
    protected Dictionary<string, AnimData> m_DicAnimDatas = null;

    /// <summary>
    /// Cached by GetTransMixingPoint. It stays null, and is searched for again on each call, while
    /// no BoneMixingTransform exists.
    /// </summary>
    protected Transform m_TransMixingPoint = null;
    /// <summary>
    /// Set by CoSampling and never reset, so after one Sampling call it stays true.
    /// </summary>
    private bool m_IsDoneSampling = false;

    /// <summary>
    /// After CoSampling, holds the names of clips on the Animation component that no AnimData
    /// configured.
    /// </summary>
    protected List<string> m_Clips = new List<string>();

    /// <summary>
    /// Empty in the base, so sampling an AnimationSetBase itself configures nothing. InSampleIndex
    /// matters only to overrides.
    /// </summary>
    protected virtual void Init(int InSampleIndex)
    {

    }

    void OnDestroy()
    {
        if (null != m_DicAnimDatas)
        {
            m_DicAnimDatas.Clear();
        }

        m_Clips.Clear();
    }

    void Update()
    {
    }

    public Transform GetTransMixingPoint()
    {
        if (null == m_TransMixingPoint)
        {
            // GetComponentsInChildren also searches this GameObject, so a BoneMixingTransform here
            // is found too, and the first match wins.
            BoneMixingTransform[] array = gameObject.GetComponentsInChildren<BoneMixingTransform>();
            if (null != array)
            {
                if (0 < array.Length)
                {
                    m_TransMixingPoint = array[0].transform;
                }
            }
        }

        return m_TransMixingPoint;
    }

    public void Sampling(int InSampleIndex)
    {
        Init(InSampleIndex);

        // Init has already run even when the coroutine is skipped, which leaves IsDoneSampling
        // false for an inactive object.
        if (isActiveAndEnabled)
        {
            StartCoroutine(CoSampling());
        }
    }

    /// <summary>
    /// There is no yield before the end, so StartCoroutine runs this to completion within the
    /// Sampling call.
    /// </summary>
    protected IEnumerator CoSampling()
    {
        m_Clips.Clear();
        // Iterating the Animation yields every AnimationState. Each one is sampled at time 0 and
        // its name is recorded in m_Clips.
        foreach (AnimationState state in GetComponent<Animation>())
        {
            SampleAnimation(state.name);
            m_Clips.Add(state.name);
        }

        if (null != m_DicAnimDatas)
        {
            foreach (AnimData data in m_DicAnimDatas.Values)
            {
                if (null == data || null == data.animClip || string.IsNullOrEmpty(data.animClip.name))
                {
                    continue;
                }

                // Applies layer, wrap mode and upper-body mixing and removes the clip from
                // m_Clips. Entries without a named clip are skipped.
                DoSampling(data.animClip.name, data.layer, data.wrapMode, data.upper);
            }
        }

        // Stops every clip so nothing is left playing once sampling finishes.
        GetComponent<Animation>().Stop();

        m_IsDoneSampling = true;

        yield break;
    }

    protected void SampleAnimation(string InClipName)
    {
        // The indexer gives no state for a name not on the component, and that case only logs a
        // warning.
        if (GetComponent<Animation>()[InClipName])
        {
            GetComponent<Animation>()[InClipName].clip.SampleAnimation(GetComponent<Animation>().gameObject, 0.0f);
        }
        else
        {
            Logger.onWarning("[AIAnimation] SampleAnimation.clip." + InClipName + ".null");
        }
    }

    protected void DoSampling(string InAnimation, int InLayer, WrapMode wrapMode, bool InUpper)
    {
        Animation accessAnim = GetComponent<Animation>();
        if (0 < InAnimation.Length
        && null != accessAnim[InAnimation])
        {
            accessAnim[InAnimation].wrapMode = wrapMode;
            accessAnim[InAnimation].layer = InLayer;
            // Upper-body clips blend and are limited to the mixing transform's bone subtree, so
            // they can play over a lower-body clip on another layer.
            if (true == InUpper)
            {
                accessAnim[InAnimation].blendMode = AnimationBlendMode.Blend;
                accessAnim[InAnimation].AddMixingTransform(GetTransMixingPoint());
            }

            if (m_Clips.Contains(InAnimation))
            {
                m_Clips.Remove(InAnimation);
            }
        }
    }

    public bool IsDoneSampling()
    {
        return m_IsDoneSampling;
    }

    /// <summary>
    /// Returns an empty string when the dictionary is missing, the tag is absent, or its AnimData
    /// has no clip. The public methods treat empty as do nothing.
    /// </summary>
    private string GetAnimationClipName(string InTag)
    {
        if (null == m_DicAnimDatas)
        {
            return string.Empty;
        }

        if (m_DicAnimDatas.ContainsKey(InTag)
        && null != m_DicAnimDatas[InTag].animClip)
        {
            return m_DicAnimDatas[InTag].animClip.name;
        }

        return string.Empty;
    }

    /// <summary>
    /// Missing data gives a zero fade, so Play then cross-fades over zero seconds.
    /// </summary>
    private float GetAnimationFadeLength(string InTag)
    {
        if (null == m_DicAnimDatas)
        {
            return 0.0f;
        }

        if (m_DicAnimDatas.ContainsKey(InTag))
        {
            return m_DicAnimDatas[InTag].fadeLength;
        }

        return 0.0f;
    }

    /// <summary>
    /// Only checks that the tag resolves to a clip name and that an Animation component exists. It
    /// does not check that the clip is registered on that component.
    /// </summary>
    public bool Has(string InTag)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null == GetComponent<Animation>()
        || true == string.IsNullOrEmpty(clipName))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool IsPlaying(string InTag)
    {
        // An inactive or disabled set always reports not playing.
        if (false == isActiveAndEnabled || false == gameObject.activeSelf)
        {
            return false;
        }

        string clipName = GetAnimationClipName(InTag);
        if (false == (null == GetComponent<Animation>()
          || true == string.IsNullOrEmpty(clipName)))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                float time = animationState.time;
                float length = animationState.length;
            }

            return GetComponent<Animation>().IsPlaying(clipName);
        }

        return false;
    }

    public bool IsPlaying(string InTag, float InRate)
    {
        string clipName = GetAnimationClipName(InTag);
        if (false == (null == GetComponent<Animation>()
          || true == string.IsNullOrEmpty(clipName)
          || false == GetComponent<Animation>().IsPlaying(clipName)))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                float time = animationState.time;
                float length = animationState.length;
                // Compares normalised progress. Time 0.6 over length 1.2 gives 0.5, so InRate 0.5
                // returns true and 0.6 returns false. The check happens only while the clip is
                // playing.
                if (InRate <= (time / length))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsDone(string InTag)
    {
        string clipName = GetAnimationClipName(InTag);
        if (false == (null == GetComponent<Animation>()
          || true == string.IsNullOrEmpty(clipName)))
        {
            bool isPlaying = GetComponent<Animation>().IsPlaying(clipName);
            AnimationState animationState = GetComponent<Animation>()[clipName];
            // True only while the clip is still playing with its time at or past its length. Once
            // the clip has stopped, this reads as not done.
            if (null != animationState
            && true == isPlaying)
            {
                float time = animationState.time;
                float length = animationState.length;
                if (length <= time)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    public void Stop(string InTag)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                GetComponent<Animation>().Stop(clipName);
            }
        }
    }

    public void StopAll()
    {
        if (null != GetComponent<Animation>())
        {
            GetComponent<Animation>().Stop();
        }
    }

    public void Play(string InTag)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                // Blends in over the tag's fade length rather than cutting straight to the clip.
                GetComponent<Animation>().CrossFade(clipName, GetAnimationFadeLength(InTag));
            }
        }
    }

    public void Play(string InTag, float InRate)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                // Starts part way in: length 2.0 and InRate 0.25 set the time to 0.5 seconds
                // before the cross-fade.
                animationState.time = animationState.length * InRate;
                GetComponent<Animation>().CrossFade(clipName, GetAnimationFadeLength(InTag));
            }
        }
    }

    public void SetSpeed(string InTag, float InRate)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                // Multiplies the current speed, so calls compound: starting at 1.0, two calls with
                // 0.5 leave 0.25. SetSpeed2 sets an absolute value instead.
                GetComponent<Animation>()[clipName].speed = GetComponent<Animation>()[clipName].speed * InRate;
            }
        }
    }

    public float GetSpeed(string InTag)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                return GetComponent<Animation>()[clipName].speed;
            }
        }

        // Falls back to normal speed when the tag cannot be resolved.
        return 1.0f;
    }

    public void SetSpeed2(string InTag, float InSpeed)
    {
        string clipName = GetAnimationClipName(InTag);
        if (null != GetComponent<Animation>()
        && false == string.IsNullOrEmpty(clipName))
        {
            AnimationState animationState = GetComponent<Animation>()[clipName];
            if (null != animationState)
            {
                GetComponent<Animation>()[clipName].speed = InSpeed;
            }
        }
    }

    public void SetSpeedAllLower(float InRate)
    {
        if (null == m_DicAnimDatas
        || null == GetComponent<Animation>())
        {
            return;
        }

        AnimationState animationState = null;
        foreach (AnimData data in m_DicAnimDatas.Values)
        {
            if (null == data.animClip
            || true == string.IsNullOrEmpty(data.animClip.name)
            || false == data.lower)
            {
                continue;
            }

            animationState = GetComponent<Animation>()[data.animClip.name];
            if (null != animationState)
            {
                // Assigns InRate directly rather than multiplying, and only for clips whose
                // AnimData is flagged lower. Upper-body and unflagged clips keep their speed.
                animationState.speed = InRate;
            }
        }
    }
}
