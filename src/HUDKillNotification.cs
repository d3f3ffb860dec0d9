/*
 * Plays kill-streak and headshot notices for the local player. Awake takes the streak Animation
 * from a ContinueKill child if one has it, and otherwise from this object; it also wraps the
 * AudioSource in a Speaker and hides the headshot sprite. ShowKillSeqNoti maps a streak count to
 * an animation clip, a texture and a voice clip, and sends a single headshot kill to
 * ShowHeadshotNoti instead. While the headshot sprite is showing, streak visuals are skipped but
 * their sounds still play. FixedUpdate hides the sprite once its sprite animation stops.
 */
using UnityEngine;

[RequireComponent(typeof(Animation)), RequireComponent(typeof(AudioSource)), RequireComponent(typeof(SoundSet))]
public class HUDKillNotification : UIBase
{
    [SerializeField]
    private GameObject m_TeamNotification;
    [SerializeField]
    private UITexture m_NotiTexture;
    [SerializeField]
    private Texture[] m_NotiTextures;
    private Animation m_Animation;
    private SoundSet m_SoundSet;
    private Speaker m_SoundSpeaker;
    [SerializeField]
    private AudioSource m_ASKillBase;
    [SerializeField]
    private UISprite m_HeadShotNoti;
    private Vector3 m_FirstKillPos = new Vector3(0f, 375f, 0f);
    private Vector3 m_SequenceKillPos = new Vector3(0f, 180f, 0f);
    private UISpriteAnimation m_HeadShotAlphaEffect;

    private void Awake()
    {
        Transform continueKill = base.gameObject.transform.Find("ContinueKill");
        if (null != continueKill)
        {
            this.m_Animation = continueKill.gameObject.GetComponent<Animation>();
        }
        if (null == this.m_Animation)
        {
            this.m_Animation = base.gameObject.GetComponent<Animation>();
        }
        this.m_SoundSpeaker = new Speaker();
        this.m_SoundSpeaker.m_AudioSource = base.gameObject.GetComponent<AudioSource>();
        this.m_SoundSet = base.gameObject.GetComponent<SoundSet>();
        this.m_HeadShotAlphaEffect = this.m_HeadShotNoti.GetComponent<UISpriteAnimation>();
        this.HideHeadShotNoti();
    }

    private void FixedUpdate()
    {
        // This pairs with ShowHeadshotNoti, which restarts the effect; once the effect has
        // finished playing, the notice is turned off.
        if (this.m_HeadShotNoti.enabled && !this.m_HeadShotAlphaEffect.isPlaying)
        {
            this.HideHeadShotNoti();
        }
    }

    private void OnDestroy()
    {
        this.m_NotiTexture = null;
        Util.DestroyArray<Texture>(ref this.m_NotiTextures);
        this.m_Animation = null;
        this.m_SoundSet = null;
        if (this.m_SoundSpeaker != null)
        {
            this.m_SoundSpeaker.m_AudioSource = null;
            this.m_SoundSpeaker = null;
        }
        this.m_HeadShotNoti = null;
        this.m_HeadShotAlphaEffect = null;
    }

    private void PlayKillBase()
    {
        // The base kill sound plays only when effect sounds are on and a source is assigned, and
        // it is layered under the voice clip.
        if (OptionData.Instance.GetPlayFXSound() && null != this.m_ASKillBase)
        {
            this.m_ASKillBase.Play();
        }
    }

    public void PlayFirstKillSound()
    {
        int setIndex = 0;
        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player && player.IsWoman)
        {
            // Female voices sit 10 entries later in the SoundSet, so index 0 becomes 10.
            setIndex = 10;
        }
        SoundData soundData = this.m_SoundSet.Get(0 + setIndex);
        if (OptionData.Instance.GetPlayFXSound() && soundData != null)
        {
            this.m_SoundSpeaker.m_AudioSource.PlayOneShot(soundData.clip);
            this.PlayKillBase();
        }
    }

    public void ShowKillSeqNoti(int InContinueKill, bool InHeadShot)
    {
        // A first kill that is a headshot shows the headshot notice and its voice instead of the
        // streak notice. A first kill without a headshot reaches case 1, which sets no clip,
        // texture or sound.
        if (InContinueKill == 1 && InHeadShot)
        {
            this.ShowHeadshotNoti();
        }
        else
        {
            SoundData soundData = null;
            string animName = string.Empty;
            Texture mainTexture = null;
            int setIndex = 0;
            Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
            if (null != player && player.IsWoman)
            {
                setIndex = 10;
            }
            // A count k from 2 to 9 uses clip Killeffect k, texture k-1, and sound k-1 plus the
            // voice offset. For example, 3 kills by a female player give texture 2 and sound 12.
            // Any other count, such as 10 or more, uses the last clip, texture and sound.
            switch (InContinueKill)
            {
                case 1:
                    break;
                case 2:
                    animName = "Killeffect2";
                    mainTexture = this.m_NotiTextures[1];
                    soundData = this.m_SoundSet.Get(1 + setIndex);
                    break;
                case 3:
                    animName = "Killeffect3";
                    mainTexture = this.m_NotiTextures[2];
                    soundData = this.m_SoundSet.Get(2 + setIndex);
                    break;
                case 4:
                    animName = "Killeffect4";
                    mainTexture = this.m_NotiTextures[3];
                    soundData = this.m_SoundSet.Get(3 + setIndex);
                    break;
                case 5:
                    animName = "Killeffect5";
                    mainTexture = this.m_NotiTextures[4];
                    soundData = this.m_SoundSet.Get(4 + setIndex);
                    break;
                case 6:
                    animName = "Killeffect6";
                    mainTexture = this.m_NotiTextures[5];
                    soundData = this.m_SoundSet.Get(5 + setIndex);
                    break;
                case 7:
                    animName = "Killeffect7";
                    mainTexture = this.m_NotiTextures[6];
                    soundData = this.m_SoundSet.Get(6 + setIndex);
                    break;
                case 8:
                    animName = "Killeffect8";
                    mainTexture = this.m_NotiTextures[7];
                    soundData = this.m_SoundSet.Get(7 + setIndex);
                    break;
                case 9:
                    animName = "Killeffect9";
                    mainTexture = this.m_NotiTextures[8];
                    soundData = this.m_SoundSet.Get(8 + setIndex);
                    break;
                default:
                    animName = "Killeffect10";
                    mainTexture = this.m_NotiTextures[9];
                    soundData = this.m_SoundSet.Get(9 + setIndex);
                    break;
            }
            if (OptionData.Instance.GetPlayFXSound() && soundData != null)
            {
                this.m_SoundSpeaker.m_AudioSource.PlayOneShot(soundData.clip);
                this.PlayKillBase();
            }
            if (this.m_HeadShotNoti.enabled)
            {
                return;
            }
            base.transform.localPosition = this.m_SequenceKillPos;
            this.m_NotiTexture.mainTexture = mainTexture;
            // Stopping first means the clip restarts from the beginning even when the same streak
            // clip is mid-play. The indexer check skips Play when the Animation has no clip by
            // that name.
            this.m_Animation.Stop();
            if (null != this.m_Animation[animName])
            {
                this.m_Animation.Play(animName);
            }
        }
    }

    public void ShowHeadshotNoti()
    {
        Player player = ClassSingleton<GameDocument>.Instance.GetPlayer();
        if (null != player)
        {
            player.PlayVoiceSound("headshot", -1, 0f, false, true, true);
        }
        this.m_HeadShotNoti.enabled = true;
        this.m_HeadShotAlphaEffect.enabled = true;
        // Rewinding restarts the effect whose end FixedUpdate watches for.
        this.m_HeadShotAlphaEffect.ResetToBeginning();
    }

    public void HideHeadShotNoti()
    {
        this.m_HeadShotNoti.enabled = false;
        this.m_HeadShotAlphaEffect.enabled = false;
    }

    /// <summary>
    /// Its values 0 to 9 line up with the sound offsets used above: FirstKill matches offset 0 and
    /// DoubleKill matches offset 1, which case 2 uses.
    /// </summary>
    private enum E_SoundSet
    {
        FirstKill,
        DoubleKill,
        TripleKill,
        MultiKill,
        PentaKill,
        UltraKill,
        GreatKill,
        Unbelievable,
        Crazy,
        GodLike,
        LAST
    }
}
