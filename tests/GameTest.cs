using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Nettention.Proud;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and fresh game singletons, with the start program's scene
/// builder. The server's part is played through the stand-in NetClient: Server() hands it a
/// message that the next frame's FrameMove delivers, Sent() reads back what the game sent.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Exceptions = new List<string>();

	protected GameTest()
	{
		PlayerLoop.Reset();
		UIToggle.list = new BetterList<UIToggle>();
		Social.refuse = false;
		foreach (Type t in typeof(SceneBase).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if ((f.Name == "m_Instance" || f.Name == "m_instance") && f.FieldType == t && !t.IsGenericTypeDefinition)
					f.SetValue(null, null);
		SceneManager.sceneBuilder = SceneBuilder.Build;
		Application.logMessageReceived += OnLog;
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
	}

	void OnLog(string text, string stack, LogType type)
	{
		if (type == LogType.Exception) Exceptions.Add(text + "\n" + stack);
	}

	protected static NetClient Client { get { return NetworkClient.Instance.GetClient(); } }

	protected static void Frames(int count = 1)
	{
		for (int i = 0; i < count; ++i) PlayerLoop.RunFrame();
	}

	/// <summary>Loads a scene as the game does and runs it until its UI load (its prefab's screens) is over.</summary>
	protected static T LoadScene<T>() where T : SceneBase
	{
		SceneManager.LoadScene(typeof(T).Name);
		Frames();
		T scene = UnityEngine.Object.FindObjectOfType<T>();
		Assert.True(PlayerLoop.RunUntil(() => scene.isLoadedUI, 60), typeof(T).Name + " did not load its UI");
		Frames();
		return scene;
	}

	/// <summary>Runs frames until done, with short sleeps for what answers on other threads (http, LogoTests); at most 30 s.</summary>
	protected static void Until(Func<bool> InDone)
	{
		Stopwatch watch = Stopwatch.StartNew();
		bool done;
		for (int i = 0; !(done = InDone()) && watch.Elapsed.TotalSeconds < 30; ++i)
		{
			Frames();
			if (0 == i % 4)
				Thread.Sleep(1);
		}
		Assert.True(done);
	}

	/// <summary>A player's tap, as the start program hands it on, on a screen's first active object of this name (or path end), at any depth.</summary>
	protected static void Click(Component InScreen, string InButton)
	{
		Program.Tap(Reach(InScreen, InButton));
	}

	/// <summary>A touch held down (true) or let go (false), as the start program hands it on.</summary>
	protected static void Press(Component InScreen, string InButton, bool InPressed)
	{
		Program.Tap(Reach(InScreen, InButton), InPressed);
	}

	/// <summary>A player's drag of a screen's first active object of this name by (x, y), as the start program hands it on.</summary>
	protected static void Drag(Component InScreen, string InName, float InX, float InY)
	{
		Program.Drag(Reach(InScreen, InName), new Vector2(InX, InY));
	}

	/// <summary>A screen's first active slider of this name slid to the value.</summary>
	protected static void Slide(Component InScreen, string InName, float InValue)
	{
		Reach(InScreen, InName).GetComponent<UISlider>().value = InValue;
	}

	static GameObject Reach(Component InScreen, string InButton)
	{
		GameObject target = Program.Reach(InButton, InScreen.gameObject);
		Assert.True(null != target, "no active " + InButton);
		return target;
	}

	/// <summary>Text typed into a screen's first active input of this name, then Enter, as the start program hands it on.</summary>
	protected static void Enter(Component InScreen, string InInput, string InText)
	{
		UIInput input = Reach(InScreen, InInput).GetComponent<UIInput>();
		Assert.True(null != input, InInput + " is no input");
		Program.Enter(input, InText);
	}

	protected static string Label(Component InScreen, string InName)
	{
		return InScreen.GetComponentsInChildren<UILabel>(true).First(l => l.name == InName).text;
	}

	protected static string Text(ETextCode InCode)
	{
		return ClassSingleton<LanguageManager>.Instance.Get(InCode);
	}

	/// <summary>The message box's text while it is open.</summary>
	protected static string Shown()
	{
		return Messagebox.Instance.IsVisible() ? Messagebox.Instance.transform.Find("m_Message").GetComponent<UILabel>().text : "";
	}

	/// <summary>The messages the message box was asked to show, oldest first (a handler's exception shows there as a server error).</summary>
	protected static string[] Messages()
	{
		var queue = (System.Collections.IEnumerable)typeof(Messagebox).GetField("m_MsgQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Messagebox.Instance);
		return queue.Cast<object>().Select(m => (string)m.GetType().GetField("m_Message").GetValue(m)).ToArray();
	}

	protected static ShareType.S_EQUIPMENT_INFO Equip(ShareType.E_EQUIP_TYPE InSlot, int InCode)
	{
		return new ShareType.S_EQUIPMENT_INFO { eSlot = InSlot, nItemCode = InCode };
	}

	/// <summary>Hands the client a message from the server; the next frame delivers it.</summary>
	protected static void Server(RmiID id, params object[] args)
	{
		Nettention.Proud.Message m = new Nettention.Proud.Message();
		m.Write(id);
		foreach (object arg in args) Write(m, arg);
		Client.ReceiveFromServer(m);
		Frames();
	}

	/// <summary>What the game sent with this ID, oldest first.</summary>
	protected static List<Nettention.Proud.Message> Sent(RmiID id)
	{
		return Client.SentMessages.Where(s => s.rmiID == id).Select(s => s.message).ToList();
	}

	protected static T Read<T>(Nettention.Proud.Message m)
	{
		MethodInfo read = Marshal("Read", typeof(T).MakeByRefType());
		object[] args = { m, null };
		Assert.True((bool)read.Invoke(null, args), "could not read " + typeof(T).Name);
		return (T)args[1];
	}

	protected static FastArray<T> List<T>(params T[] items)
	{
		FastArray<T> list = new FastArray<T>();
		foreach (T item in items) list.Add(item);
		return list;
	}

	static void Write(Nettention.Proud.Message m, object arg)
	{
		Marshal("Write", arg.GetType()).Invoke(null, new object[] { m, arg });
	}

	static MethodInfo Marshal(string name, Type type)
	{
		foreach (Type holder in new[] { typeof(ShareType.CMarshaler), typeof(Marshaler) })
		{
			MethodInfo found = holder.GetMethods().FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == 2 && mi.GetParameters()[1].ParameterType == type);
			if (found != null) return found;
		}
		throw new InvalidOperationException("no marshaler for " + type);
	}
}
