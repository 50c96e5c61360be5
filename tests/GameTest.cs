using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The tests share the one scene that the start builds (the views keep static state) and the game server
// stand-in, run in this process on a free loopback port. Each test begins on a new device: a new data folder.
public abstract class GameTest
{
	static GameTest()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		GameServer.Start(port);
		Environment.SetEnvironmentVariable("HTTPSERVER", "http://127.0.0.1:" + port);
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		GameScene.Build();
		Engine.Frame();
	}

	protected GameTest()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Restart();
	}

	// What a restart of the game sets back, the views aside.
	protected static void Restart()
	{
		HTTPSend.IsLogin = false;
		HTTPSend.NewPlayer = false;
		MsgSend.IsNetErr = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Channel.CurChannel = Channel.ChannelCode.GENERAL;
		AndroidLogic.Instance.ForceLogin = false;
	}

	protected static void Offline() { Application.internetReachability = NetworkReachability.NotReachable; }

	protected static Hashtable Saved()
	{
		return (Hashtable)((Hashtable)NGUIJson.jsonDecode(File.ReadAllText(DataBase.dynamicPath + "DataStr.txt")))["data"];
	}

	// Changes DataStr.txt as a play offline would.
	protected static void Save(string key, object value)
	{
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(File.ReadAllText(DataBase.dynamicPath + "DataStr.txt"));
		((Hashtable)table["data"])[key] = value;
		File.WriteAllText(DataBase.dynamicPath + "DataStr.txt", NGUIJson.jsonEncode(table));
	}

	protected static int SavedInt(string key) { return Convert.ToInt32(Saved()[key]); }

	protected static JsonObject Record() { return GameServer.Users[PlayerInfo.ID]; }

	protected static Transform Find(string path) { return ViewGlobal.UIRoot.transform.Find(path); }

	protected static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }

	protected static bool Shown(string path) { return Find(path).gameObject.activeInHierarchy; }

	// The clip on Logic's BGM or Sound source.
	protected static string Playing(string source) { return ViewGlobal.Logic.transform.Find(source).GetComponent<AudioSource>().clip.name; }

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
