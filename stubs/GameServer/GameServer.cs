// Stand-in for the game server at NetConfig.HTTPSERVER: an HttpListener on 127.0.0.1 that keeps its users
// in memory. Each request is a POST whose field "msg" is the JSON of HTTPSend.BaseTable plus its fields;
// each answer is {"status":"success"|"error","message":...,"data":{the user's record}}. It confirms no
// payment: the store and pay callback routes answer the record unchanged.
// Start: dotnet run --project stubs/GameServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public static class GameServer
{
	public static readonly Dictionary<string, JsonObject> Users = new Dictionary<string, JsonObject>();
	private static int lastID = 10000;

	private static readonly Dictionary<string, string[]> Routes = new Dictionary<string, string[]>
	{
		{ "/Login/UserInfo/", new string[0] },
		{ "/Game/DataSave/", new[] { "girlStr", "plotStr" } },
		{ "/Game/DataSaveAll/", new[] { "girlStr", "plotStr", "achvStr", "charm", "gold", "isSign" } },
		{ "/Store/GetGold/", new string[0] },
		{ "/ThirdParty/IOS/pay_callback.php", new string[0] },
		{ "/ThirdParty/MiGu/pay_callback.php", new string[0] },
		{ "/ThirdParty/WO/pay_callback.php", new string[0] },
		{ "/ThirdParty/AiGame/pay_callback.php", new string[0] },
	};

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try { Answer(listener.GetContext()); }
				catch (HttpListenerException) { }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	private static void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string body = new StreamReader(context.Request.InputStream).ReadToEnd();
		Console.WriteLine("server: " + path + " " + body.Length + " bytes");
		if (!Routes.TryGetValue(path, out string[] fields))
		{
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		JsonObject msg = JsonNode.Parse(HttpUtility.ParseQueryString(body)["msg"]).AsObject();
		string id = msg["ID"]?.ToString();
		JsonObject answer = new JsonObject { ["status"] = "success", ["message"] = "" };
		lock (Users)
		{
			if (path == "/Login/UserInfo/" && id == "-1")
			{
				id = (++lastID).ToString();
				Users[id] = new JsonObject
				{
					["id"] = id, ["userID"] = id, ["gold"] = 100, ["charm"] = 0, ["girlStr"] = "{}", ["plotStr"] = "{}",
					["achvStr"] = "{}", ["isSign"] = 0, ["maxChicken"] = 0, ["plotCool"] = 0,
				};
			}
			if (id != null && Users.TryGetValue(id, out JsonObject user))
			{
				foreach (string field in fields) user[field] = msg[field]?.DeepClone();
				answer["data"] = user.DeepClone();
			}
			else
			{
				answer["status"] = "error";
				answer["message"] = "用户不存在：" + id;
			}
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.OutputStream.Write(bytes);
		context.Response.Close();
	}
}
