/*
 * Runs the download screen, which shows the download's progress and then moves on to the login
 * scene. On Start a coroutine swaps in a randomly chosen background for the current language.
 * While files download, callers push the current file name and counts through SetInfo and the bar
 * fraction through SetProgressValue. When downloading is done, DoComplete waits one second and
 * then loads the login scene.
 */
using System.Collections;
using UnityEngine;

public class MenuDownloadCenter : UIBase
{
    [SerializeField]
    private UITexture    m_TextureBack;
    [SerializeField]
    private UIProgressBar    m_ProgressBar;
    [SerializeField]
    private UILabel    m_LabelFilename;
    [SerializeField]
    private UILabel    m_LabelPercent;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ChangeTexture());
    }

    IEnumerator ChangeTexture()
    {
        if (null == m_TextureBack)
            yield break;

        // With int arguments the upper bound is excluded, so textureNumber is 1, 2 or 3, giving
        // for example "loadingback2_" followed by the language string.
        int textureNumber = UnityEngine.Random.Range(1, 4);

        string textureName = string.Format("loadingback{0}_{1}", textureNumber
            , ClassSingleton<LanguageManager>.Instance.GetLanguageTypeString());

        Texture texture = ResourceLoader.Instance.Get<Texture>("Static", "/LoadingPage/" + textureName);

        // The background stays hidden while the new texture is assigned. It is shown again only
        // after the coroutine resumes on a later frame.
        m_TextureBack.gameObject.SetActive(false);

        m_TextureBack.mainTexture = texture;

        yield return true;

        m_TextureBack.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        m_TextureBack   = null;
        m_ProgressBar   = null;
        m_LabelFilename = null;
        m_LabelPercent  = null;
    }

    public void SetInfo(string InFileName, int InCur, int InMax)
    {
        // An InMax of zero returns early, so the division below never divides by zero and the
        // labels keep their old text.
        if (null == m_LabelFilename || null == m_LabelPercent || 0 == InMax)
            return;

        m_LabelFilename.text = InFileName;

        float Percent = (float)InCur / (float)InMax;

        // For example, 50 of 200 gives 0.25, which shows as a one-decimal percentage such as
        // 25.0%. 200 of 200, or any InCur above InMax, shows the localized completed text instead.
        if (1 <= Percent)
        {
            m_LabelPercent.text = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_DOWNLOAD_COMPLETED);
        }
        else
        {
            m_LabelPercent.text = string.Format("{0:P1}", Percent);
        }
    }

    public void DoComplete()
    {
        StartCoroutine(CoEnterLogin());
    }

    IEnumerator CoEnterLogin()
    {
        yield return new WaitForSeconds(1.0f);

        DoEnterLogin();
    }

    public void SetProgressValue(float InRate)
    {
        if (null != m_ProgressBar)
        {
            m_ProgressBar.value = InRate;
        }
    }

    void DoEnterLogin()
    {
        WaitProgress.Instance.Show();

        // The current scene is recorded as the previous one before the login scene is loaded.
        ClassSingleton<GameDocument>.Instance.SetPreviousSceneNameByCurrent();
        UtilFunc.LoadScene("SceneLogin2");
    }
}
