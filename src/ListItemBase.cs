/*
 * Base behaviour for NGUI list rows. It holds an optional main sprite, texture and label, plus
 * small data slots that subclasses fill and callers read back, and it loads thumbnails.
 * LoadThumbnail starts a coroutine that loads the thumbnail bundle for m_ThumbnailFolder, applies
 * the named texture and sets a flag callers can poll. Init hooks the row's selection to
 * OnSelectedItem, which passes the selected row on to the ScrollViewBase of the scroll view given
 * through SetUIScrollView. Every setter checks its widget for null, so a prefab may leave any of
 * them out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ListItemBase : UIBase
{
    public UIScrollView m_UIScrollView;

    public GameObject   m_Content;
    
    public UISprite     m_SpriteMain;
    public UITexture    m_TextureMain;
    public UILabel      m_LabelMain;

    /// <summary>
    /// Identifier of the row's content, set by subclasses; the weapon rows store the item code
    /// here.
    /// </summary>
    protected int       m_UniqueIndex   = 0;

    /// <summary>
    /// Generic per-row values that a subclass may set and other code reads through the matching
    /// getters.
    /// </summary>
    protected byte      m_ByteData  = 0;
    protected int       m_IntData   = 0;
    protected long      m_LongData  = 0;
    protected string    m_StringData    = string.Empty;

    protected string    m_ThumbnailName = string.Empty;
    /// <summary>
    /// Subfolder under /Thumbnail/ that also names the bundle; subclasses replace it before
    /// loading.
    /// </summary>
    protected string    m_ThumbnailFolder = "Weapon";
    protected bool      m_isLoadedThumbnail = false;

    protected Vector3 c_CoinScale = new Vector3(0.6f, 0.6f, 1f);
    protected Vector3 c_ItemScale = new Vector3(0.25f, 0.25f, 1f);
    protected Vector3 c_CharacterScale = new Vector3(0.79f, 0.79f, 1f);

    protected virtual void Init()
    {
        // Registers OnSelectedItem by name for this item. A subclass must call Init, for example
        // from Awake, for selection to reach the scroll view.
        InitEventDelegate(this, "OnSelectedItem");
    }

    /// <summary>
    /// Clears widget references; subclass overrides clear their own fields first and then call
    /// this.
    /// </summary>
    protected virtual void Release()
    {
        m_Content       = null;
        m_SpriteMain    = null;
        m_TextureMain   = null;
        m_LabelMain     = null;
		m_UIScrollView = null;
    }

    public int GetUniqueIndex()     { return m_UniqueIndex; }

    public byte GetByteData()   { return m_ByteData; }
    public int GetIntData()     { return m_IntData; }
    public long GetLongData()   { return m_LongData; }
    public string GetStringData()   { return m_StringData; }

    public void SetSpriteMain(string InSprite)
    {
        if (null != m_SpriteMain)
        {
            m_SpriteMain.spriteName = InSprite;
        }
    }
    protected void OnOffSpriteMain(bool InOn)
    {
        if (null != m_SpriteMain)
        {
            m_SpriteMain.enabled = InOn;
        }
    }

    public void SetTextureMain(Texture InTexture)
    {
        if (null != m_TextureMain)
        {
            m_TextureMain.mainTexture = InTexture;
        }
    }
    protected void OnOffTextureMain(bool InOn)
    {
        if (null != m_TextureMain)
        {
            m_TextureMain.enabled = InOn;
        }
    }
    protected void ArrangementTextureMain()
    {
        if (null != m_TextureMain)
        {
            m_TextureMain.MakePixelPerfect();
        }
    }
    public UITexture GetTextureMain() { return m_TextureMain; }

    public string GetLabelMainText()
    {
        if (null == m_LabelMain)
        {
            return string.Empty;
        }

        return m_LabelMain.text;
    }
    public void SetLabelMainText(string InText)
    {
        if (null != m_LabelMain)
        {
            m_LabelMain.text = InText;
        }
    }

    public virtual void LoadThumbnail()
    {
        if (false == string.IsNullOrEmpty(m_ThumbnailName))
        {
            // The flag is reset before starting, so IsLoadedThumbnail reads false until the
            // coroutine finishes. An empty name starts nothing and leaves the flag as it was.
            m_isLoadedThumbnail = false;
            StartCoroutine(CoLoadThumbnail(m_ThumbnailName));
        }
    }

    public bool IsLoadedThumbnail()
    {
        return m_isLoadedThumbnail;
    }

    public virtual IEnumerator CoLoadThumbnail()
    {
        if (false == string.IsNullOrEmpty(m_ThumbnailName))
        {
            // Yields on the nested coroutine so a caller can wait until the thumbnail has finished
            // loading.
            yield return StartCoroutine(CoLoadThumbnail(m_ThumbnailName));
        }
    }
    
    protected virtual IEnumerator CoLoadThumbnail(string InThumbnailName)
    {
        // Loads the bundle for the folder first so the lookup below can find the texture; the name
        // parameter picks one texture from it.
        yield return StartCoroutine(AssetBundleManager.Instance.CoLoad(string.Empty, "/Thumbnail/", m_ThumbnailFolder));
        Texture thumbnail 
            = ResourceLoader.Instance.GetPackage<Texture>("Patch", "/Thumbnail/" + m_ThumbnailFolder, InThumbnailName);
        if (null != thumbnail)
        {
            SetTextureMain(thumbnail);
        }

        // Set even when no texture was found, so the flag means the attempt has finished, not that
        // a texture is showing.
        m_isLoadedThumbnail = true;
    }

    protected virtual void ChangeTransform(byte InType, int InItemCode)
    {
        
    }

    protected void SetUIScrollView(UIScrollView InScrollView)
    {
        m_UIScrollView = InScrollView;
    }

    protected virtual void OnSelectedItem(ListItemBase InItem)
    {
        // Without a scroll view, or without a ScrollViewBase on it, the selection goes nowhere.
        if (null != m_UIScrollView)
        {
            // 부모 UIScrollView 에 첨부된 ScrollViewBase 의 OnSelectedItem() 를 호출한다.
            ScrollViewBase scrollViewBase = m_UIScrollView.GetComponent<ScrollViewBase>();
            if (null != scrollViewBase)
            {
                scrollViewBase.OnSelectedItem(InItem);
            }
        }
    }
}
