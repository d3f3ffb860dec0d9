// Stand-in for NGUI (Tasharen Entertainment's UI library): EventDelegate, UIEventListener, UIEventTrigger, UIDragObject, UICamera, NGUIText, NGUITools, BetterList - written from the callers in src/, not the real library.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// A call that a widget's event list holds: either a Callback delegate, or a target MonoBehaviour and
/// the name of one of its methods (found by reflection, with the parameters it takes).
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		public Type expectedType = typeof(void);
		object mValue;

		public Parameter() { }

		/// <summary>The argument: the set value, else obj's named field/property, else obj itself.</summary>
		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				if (obj == null) return null;
				if (string.IsNullOrEmpty(this.field)) return obj;
				Type t = obj.GetType();
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = t.GetField(this.field, f);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = t.GetProperty(this.field, f);
				return pi != null ? pi.GetValue(obj, null) : null;
			}
			set { mValue = value; }
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Parameter[] mParameters;
	Callback mCallback;
	MethodInfo mMethod;
	bool mCached;
	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters { get { if (!mCached) Cache(); return mParameters; } }
	public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

	public void Set(Callback call)
	{
		Clear();
		if (call == null) return;
		mCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
		mCached = true;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mParameters = null;
		mCallback = null;
		mMethod = null;
		mCached = false;
	}

	// Finds the named method on the target's type or a base type (public or not) and sizes the
	// parameter slots to its arguments. Among overloads the one with the fewest arguments wins.
	void Cache()
	{
		mCached = true;
		if (mCallback != null || mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
		{
			foreach (MethodInfo mi in t.GetMethods(f))
			{
				if (mi.Name == mMethodName && (mMethod == null || mi.GetParameters().Length < mMethod.GetParameters().Length))
					mMethod = mi;
			}
		}
		if (mMethod == null)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
			return;
		}
		ParameterInfo[] info = mMethod.GetParameters();
		if (mParameters == null || mParameters.Length != info.Length)
		{
			mParameters = new Parameter[info.Length];
			for (int i = 0; i < info.Length; ++i) mParameters[i] = new Parameter();
		}
		for (int i = 0; i < info.Length; ++i) mParameters[i].expectedType = info[i].ParameterType;
	}

	/// <summary>Calls the delegate; false if there was nothing to call.</summary>
	public bool Execute()
	{
		if (!mCached) Cache();
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mMethod == null || mTarget == null) return false;
		object[] args = null;
		if (mParameters != null && mParameters.Length > 0)
		{
			args = new object[mParameters.Length];
			for (int i = 0; i < args.Length; ++i) args[i] = mParameters[i].value;
		}
		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb) return mCallback != null && mCallback.Equals(cb);
		EventDelegate del = obj as EventDelegate;
		if (del == null) return false;
		if (mCallback != null || del.mCallback != null) return mCallback != null && mCallback.Equals(del.mCallback);
		return mTarget == del.mTarget && mMethodName == del.mMethodName;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

	public override string ToString()
	{
		return mTarget != null ? mTarget.GetType() + "/" + mMethodName : (mCallback != null ? mMethodName : "[delegate]");
	}

	/// <summary>Runs every delegate of the list in order (one-shot ones are removed after their call).
	/// As NGUI does, an exception thrown by one delegate is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].isValid) return true;
		}
		return false;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(callback)) return list[i];
		}
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	/// <summary>Adds ev unless an equal delegate is already there; a copy is added, sharing ev's parameters.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(ev)) return;
		}
		EventDelegate copy = new EventDelegate();
		copy.mTarget = ev.mTarget;
		copy.mMethodName = ev.mMethodName;
		copy.mCallback = ev.mCallback;
		copy.mCached = ev.mCallback != null;
		if (ev.mParameters != null)
		{
			copy.mParameters = new Parameter[ev.mParameters.Length];
			for (int i = 0; i < ev.mParameters.Length; ++i) copy.mParameters[i] = ev.mParameters[i];
		}
		copy.oneShot = oneShot;
		list.Add(copy);
	}
}

/// <summary>NGUI's list type; UIToggle.list is one.</summary>
public class BetterList<T>
{
	public T[] buffer = new T[0];
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}

	public bool Contains(T item) { return Array.IndexOf(buffer, item, 0, size) >= 0; }

	public bool Remove(T item)
	{
		int i = Array.IndexOf(buffer, item, 0, size);
		if (i < 0) return false;
		--size;
		Array.Copy(buffer, i + 1, buffer, i, size - i);
		buffer[size] = default(T);
		return true;
	}
}

/// <summary>Per-object event delegates, added on demand by Get(go). Its OnX methods take the input messages.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	public void OnClick() { if (onClick != null) onClick(gameObject); }
	public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	public void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>Runs its lists on press, release, click and a drag's start and end; current names the trigger during the call.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();

	public void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	public void OnClick() { Run(onClick); }
	public void OnDragStart() { Run(onDragStart); }
	public void OnDragEnd() { Run(onDragEnd); }

	void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(list);
		current = null;
	}
}

/// <summary>Moves its target by each drag's delta (OnDrag), a screen pixel being a unit of the UI.</summary>
public class UIDragObject : MonoBehaviour
{
	public Transform target;

	public void OnDrag(Vector2 delta)
	{
		if (enabled && target != null) target.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}

/// <summary>
/// The event source. Nothing is drawn or ray cast here; hosts and tests deliver input with
/// go.SendMessage("OnClick") or go.SendMessage("OnPress", true), which sends that message to every
/// component of go as NGUI does (UIButton, UIToggle, UIEventListener, UIEventTrigger...).
/// </summary>
public class UICamera : MonoBehaviour
{
	public static UICamera current;
	public static KeyCode currentKey = KeyCode.None;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static Vector2 lastEventPosition = Vector2.zero;
	public static GameObject rayHitObject;

	public bool autoHideCursor = true;

	/// <summary>No UI geometry exists to hit, so nothing is hit.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		rayHitObject = null;
		return false;
	}
}

/// <summary>Text helpers. Markup is NGUI's: [rrggbb] / [rrggbbaa] colours, [-], [b] [i] [u] [s] [sub] [sup] and their closers, [url=...] [/url].</summary>
public static class NGUIText
{
	/// <summary>Length of the markup symbol starting at text[index], or 0 when there is none.</summary>
	public static int ParseSymbol(string text, int index)
	{
		if (index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		string inner = text.Substring(index + 1, close - index - 1);
		switch (inner)
		{
			case "-": case "b": case "i": case "u": case "s": case "c": case "sub": case "sup":
			case "/b": case "/i": case "/u": case "/s": case "/c": case "/sub": case "/sup": case "/url":
				return close - index + 1;
		}
		if (inner.StartsWith("url=")) return close - index + 1;
		if (inner.Length == 6 || inner.Length == 8)
		{
			foreach (char ch in inner)
			{
				if (!Uri.IsHexDigit(ch)) return 0;
			}
			return close - index + 1;
		}
		return 0;
	}

	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { i += n; continue; }
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}
}

public static class NGUITools
{
	/// <summary>Detaches and destroys every child of t.</summary>
	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	/// <summary>The first camera whose culling mask draws the layer (Camera.main first).</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		foreach (Camera c in Camera.allCameras)
		{
			if (c != null && (c.cullingMask & mask) != 0) return c;
		}
		return null;
	}
}
