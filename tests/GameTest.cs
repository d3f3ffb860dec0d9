using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

	/// <summary>Loads a scene as the game does and runs it until its UI load is over.</summary>
	protected static T LoadScene<T>() where T : SceneBase
	{
		SceneManager.LoadScene(typeof(T).Name);
		Frames();
		T scene = UnityEngine.Object.FindObjectOfType<T>();
		PlayerLoop.RunUntil(() => scene.isLoadedUI, 60);
		Frames();
		return scene;
	}

	/// <summary>A screen as its blank prefab gives it, registered the way SceneBase registers a loaded UI.</summary>
	protected static T Screen<T>(bool visible = true) where T : UIBase
	{
		GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(prefab);
		T ui = clone.GetComponent<T>();
		UIManager.Instance.AddUI(ui);
		clone.SetActive(visible);
		return ui;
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
