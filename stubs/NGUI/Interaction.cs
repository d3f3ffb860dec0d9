// Stand-in for NGUI (Tasharen Entertainment's UI library): interaction and layout (UIButton, UIToggle, UIToggledObjects, UIInput, UIProgressBar, UISlider, UIScrollView, UIGrid, UIWrapContent) - written from the callers in src/, not the real library.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button. OnClick() (what UICamera sends on a click; hosts and tests call it directly or via
/// go.SendMessage("OnClick")) runs onClick with UIButton.current naming this button.
/// Its colours tint the UIWidget on the same object.
/// </summary>
public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);

	Color mDefaultColor = Color.white;
	Color mDisabledColor = Color.grey;
	UIWidget mWidget;
	bool mInit;
	bool mEnabledState = true;

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	void ApplyColor()
	{
		Init();
		if (mWidget != null) mWidget.color = isEnabled ? mDefaultColor : mDisabledColor;
	}

	public Color defaultColor { get { Init(); return mDefaultColor; } set { Init(); mDefaultColor = value; ApplyColor(); } }
	public Color disabledColor { get { return mDisabledColor; } set { Init(); mDisabledColor = value; ApplyColor(); } }

	/// <summary>Whether clicks are taken: the component is enabled and so is its collider, if it has one.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled || !mEnabledState) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			mEnabledState = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			ApplyColor();
		}
	}

	/// <summary>Sprite name of the UISprite on this object.</summary>
	public string normalSprite
	{
		get { UISprite s = GetComponent<UISprite>(); return s != null ? s.spriteName : null; }
		set { UISprite s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
	}

	public void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>
/// A check box or tab. Toggles of the same non-zero group are exclusive: turning one on turns the
/// others off. A change runs onChange with UIToggle.current naming the toggle. OnClick() flips it.
/// One that startsActive is turned on at its Start.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start() { if (startsActive) Set(true); }

	/// <summary>In a group a toggle cannot be turned off by value unless optionCanBeNone (use Set).</summary>
	public bool value
	{
		get { return mIsActive; }
		set { if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	public bool isColliderEnabled
	{
		get { Collider c = GetComponent<Collider>(); return c == null || c.enabled; }
	}

	public void Set(bool state, bool notify = true)
	{
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb.group == group) cb.Set(false);
				if (list.size > i && list[i] == cb) ++i;
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (notify && current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}

	public void OnClick()
	{
		if (enabled && isColliderEnabled) value = !value;
	}
}

/// <summary>A text field. Setting value shows it on label and runs onChange; Submit() (Enter) runs onSubmit.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public bool isSelected;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			Run(onChange);
		}
	}

	public void Submit() { Run(onSubmit); }

	void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}
}

/// <summary>A bar of 0 to 1. A change of value runs onChange with UIProgressBar.current naming the bar.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (mValue == value) return;
			mValue = value;
			if (current != null) return;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}

public class UISlider : UIProgressBar
{
}

/// <summary>A scroll area. ResetPosition puts it back where it started (its local position at Awake).</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits;

	Vector3 mStartPos;
	bool mHasStart;

	void Awake()
	{
		mStartPos = transform.localPosition;
		mHasStart = true;
	}

	public void ResetPosition()
	{
		if (!mHasStart) Awake();
		transform.localPosition = mStartPos;
	}
}

/// <summary>Lays its children out in cells of cellWidth x cellHeight, maxPerLine to a row (0 = one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;

	public void Reposition()
	{
		Transform t = transform;
		int index = 0;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? index / maxPerLine : 0;
			int cell = maxPerLine > 0 ? index % maxPerLine : index;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
			++index;
		}
	}
}

/// <summary>
/// A recycled list: its children are laid out itemSize apart (down, or right when the UIScrollView
/// above moves horizontally) and each gets onInitializeItem(go, wrapIndex, realIndex), realIndex
/// being its slot from the top, for slots within minIndex..maxIndex.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	List<Transform> mChildren = new List<Transform>();

	bool horizontal
	{
		get { UIScrollView sv = GetComponentInParent<UIScrollView>(); return sv != null && sv.movement == UIScrollView.Movement.Horizontal; }
	}

	void Collect()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}

	/// <summary>Sorts the children by name, lays them out from the top and initialises them.</summary>
	public void SortAlphabetically()
	{
		Collect();
		bool h = horizontal;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			float z = t.localPosition.z;
			t.localPosition = h ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
		}
		WrapContent();
	}

	/// <summary>Sorts the children by name and initialises them again where they stand (scroll kept).</summary>
	public void SortBasedMoveless()
	{
		Collect();
		WrapContent();
	}

	/// <summary>Initialises every child for the slot its position shows.</summary>
	public void WrapContent()
	{
		if (mChildren.Count != transform.childCount) Collect();
		bool h = horizontal;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			if (t == null) continue;
			int realIndex = Mathf.RoundToInt((h ? t.localPosition.x : -t.localPosition.y) / itemSize);
			if (onInitializeItem != null && (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex)))
				onInitializeItem(t.gameObject, i, realIndex);
		}
	}
}

/// <summary>Shows the objects of activate while the toggle on its object is on, and hides them while it is off.</summary>
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();

	void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

	public void Toggle()
	{
		foreach (GameObject go in activate) go.SetActive(UIToggle.current.value);
	}
}
