// Stand-in for NGUI (Tasharen Entertainment's UI library): widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel, UIRoot, UISpriteAnimation, UITextList) - written from the callers in src/, not the real library. They keep their state; drawing does nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>The nearest UIRect on a parent object.</summary>
	public UIRect parent
	{
		get { return transform.parent != null ? transform.parent.GetComponentInParent<UIRect>() : null; }
	}
}

public class UIWidget : UIRect
{
	protected Color mColor = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }

	public virtual void MakePixelPerfect() { }
}

/// <summary>A text label. Text is measured with a fixed advance per character: fontSize/2 wide, fontSize high per line.</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public int fontSize = 20;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public string processedText { get { return mText; } }
	public float charWidth { get { return fontSize * 0.5f; } }

	/// <summary>Size of the printed text, markup excluded: longest line by line count.</summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = NGUIText.StripSymbols(mText).Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
			return mText.Length == 0 ? Vector2.zero : new Vector2(longest * charWidth, lines.Length * fontSize);
		}
	}

	/// <summary>Index into text of the character under x (first line), counting markup as zero width.</summary>
	public int GetCharacterIndexAtPosition(Vector2 localPos, bool precise)
	{
		float x = 0f;
		for (int i = 0; i < mText.Length; )
		{
			int n = NGUIText.ParseSymbol(mText, i);
			if (n > 0) { i += n; continue; }
			if (mText[i] == '\n') return i;
			x += charWidth;
			if (x > localPos.x) return i;
			++i;
		}
		return mText.Length;
	}
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>Names of the sprites the atlas holds (UISpriteAnimation plays those with its prefix).</summary>
	public List<string> spriteNames = new List<string>();
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	/// <summary>Sizes the widget to the texture.</summary>
	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}

/// <summary>Steps its sprite through the atlas sprites named namePrefix*, in name order, framesPerSecond a second.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	UISprite mSprite;
	List<string> mFrames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive) return;
		if (mFrames.Count < 2 || framesPerSecond <= 0)
		{
			mActive = false;
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mFrames.Count)
			{
				mIndex = 0;
				mActive = loop;
			}
			if (mActive) mSprite.spriteName = mFrames[mIndex];
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (string n in mSprite.atlas.spriteNames)
		{
			if (string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix)) mFrames.Add(n);
		}
		mFrames.Sort(System.StringComparer.Ordinal);
	}

	public void Pause() { mActive = false; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		RebuildSpriteList();
		if (mSprite != null && mFrames.Count > 0) mSprite.spriteName = mFrames[0];
	}
}

/// <summary>A text log: the lines added to it, in order.</summary>
public class UITextList : MonoBehaviour
{
	readonly List<string> mParagraphs = new List<string>();

	public void Add(string text) { mParagraphs.Add(text); }
}
