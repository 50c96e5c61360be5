/*
 * Posts forms to the game server from coroutines on one component found on the logic object,
 * decodes the JSON reply and hands its data table to a caller's callback. Before a callback
 * request, the send path may fetch an id for a player who began offline and may re-upload the
 * locally saved data snapshot. It then posts the request, refreshes the snapshot from the
 * user-info endpoint and parses the reply. When the request fails, NoConnect lets a bundled or
 * previously saved snapshot stand in for the reply, so play can go on offline. The last url, form
 * and callback are kept so that ReConnect can replay the request.
 */
using UnityEngine;
using System.Collections;

public class MsgSend : MonoBehaviour 
{
	/// <summary>
	/// Set to true whenever a request fails, and back to false when a callback request succeeds.
	/// </summary>
	public static bool IsNetErr=false;
	private static MsgSend instance=null;

	//数据请求
	public static MsgSend Instance 
	{
		get {
			
			if(instance==null)
			{
				// Looked up on the logic object the first time Instance is read, then cached for
				// later reads.
				instance=ViewGlobal.Logic.GetComponent<MsgSend>();
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Hold the arguments of the latest callback Send, so that ReConnect can replay exactly that
	/// request.
	/// </summary>
	private CallBack curCallBack;
	private WWWForm curForm;
	private string curUrl;


	/// <summary>
	/// Receives the "data" table of a reply whose status is not "error"; it is skipped when the
	/// server reports an error.
	/// </summary>
	public delegate void CallBack(Hashtable table);

	//send data (call back)
	public void Send(string url, WWWForm form, CallBack callBack) 
	{
		curCallBack=callBack;
		curForm=form;
		curUrl=url;
		// Returns at once; the callback runs later, from inside the coroutine, after the reply
		// arrives.
		StartCoroutine(IESend(url,form,callBack));
	}

	//send data
	public void Send(string url, WWWForm form) 
	{
		// There is no callback and no offline fallback here: the reply is only logged, and a
		// failure only sets IsNetErr.
		StartCoroutine(IESimpleSend(url,form));
	}
	
	
	//simple Ienumerator without call back
	IEnumerator IESimpleSend( string url, WWWForm form) 
	{
		WWW respond = new WWW(url, form);
		yield return respond;
		if(respond.error!=null)
		{
			IsNetErr=true;
			Debug.Log ("Err:"+respond.error);
			
		}else
		{
			Debug.Log (respond.text.Trim());
		}
		respond.Dispose();
	}


	//IEnumerator send 
	IEnumerator  IESend(string url, WWWForm form, CallBack callBack) 
	{
		//离线生成ID
		if(HTTPSend.IsLogin==false&&PlayerInfo.ID=="-1"&&PlayerInfo.newPlay==1)
		{
			// A player who played offline without logging in has id -1. Before the real request,
			// the user-info endpoint is asked for an id, which is stored in PlayerPrefs under "ID"
			// only if that call succeeds.
			Debug.Log ("进入生成离线ID");
			ViewMsg.NetBoxEnable(true);
			WWW idRespond = new WWW(NetConfig.USRINFO, HTTPSend.DataForm(HTTPSend.BaseTable()));
			yield return idRespond;
			ViewMsg.NetBoxEnable(false);
			if(idRespond.error==null)
			{
				// Expects the reply shaped as {"data":{"id":...}}.
				Hashtable json=(Hashtable)NGUIJson.jsonDecode(idRespond.text.Trim());
				Hashtable dataBody=(Hashtable)json["data"];
				string id=dataBody["id"].ToString();
				
				PlayerPrefs.SetString("ID",id);
				Debug.Log("离线生成ID："+id);
			}
			idRespond.Dispose();
		}
		
		//本地保存大于要发出的
		if(ES2.Exists(DataBase.dynamicPath+"DataStr.txt")&&callBack!=new CallBack(AndroidLogic.Instance.Result))
		{	
			// Runs when a saved snapshot exists and the callback is not
			// AndroidLogic.Instance.Result. Delegate inequality compares target and method, so a
			// fresh delegate for that same method counts as equal. SynchronizeAll only starts its
			// own upload and does not wait, so that upload runs alongside the request below.
			SynchronizeAll();
		}


		// The network box is shown while each request is in flight and is hidden once the request
		// returns.
		ViewMsg.NetBoxEnable(true);
		WWW respond= new WWW(url, form);
		yield return respond;
		ViewMsg.NetBoxEnable(false);


		// On failure, NoConnect decides whether local data can stand in for the missing reply.
		if(respond.error!=null)
		{
			IsNetErr=true;

			Debug.Log("Err:"+respond.error);
			
			if(IsNetErr)
			{
				NoConnect(callBack);
			}else{
				ViewMsg.NetError("保持网络通畅哦！",new EventDelegate.Callback(ReConnect));
			}
		}
		else
		{
			IsNetErr=false;

			ViewMsg.NetBoxEnable(true);

			WWW saveRespond;
			// A login reply already holds the full user info, so it is reused as the snapshot. Any
			// other callback triggers a separate user-info fetch to refresh the snapshot.
			if(callBack==new CallBack(MainControl.LoginSuccess))
			{
				saveRespond=respond;
			}else
			{	
				saveRespond=new WWW(NetConfig.USRINFO, HTTPSend.DataForm(HTTPSend.BaseTable()));
			}
			yield return saveRespond;

			Debug.Log("同步服务器数据："+saveRespond.text.Trim());
			ViewMsg.NetBoxEnable(false);
			
			// The snapshot is overwritten only when the fetch succeeded and its status is
			// "success"; the original reply is parsed either way.
			if(saveRespond.error==null&&((Hashtable)NGUIJson.jsonDecode(saveRespond.text.Trim()))["status"].ToString().Equals("success"))
			{
				ES2.Save(saveRespond.text.Trim(),DataBase.dynamicPath+"/DataStr.txt");
			}
			DataParse(respond.text.Trim(),callBack);
			// When the login reply doubles as the snapshot, it is disposed only once, below.
			if(saveRespond!=respond) saveRespond.Dispose();
		}
		
		respond.Dispose();
	}

	//保持网络时的所有数据保存
	public void SynchronizeAll()
	{
		//上次没有数据保存了
		string  fulldata=ES2.Load<string>(DataBase.dynamicPath+"/DataStr.txt");
		// The snapshot comes from a user-info reply, so its "data" section holds the same progress
		// fields that are copied into the upload below.
		Hashtable json=(Hashtable)NGUIJson.jsonDecode(fulldata);
		Hashtable data=(Hashtable)json["data"];

		Hashtable dic=HTTPSend.BaseTable();
		dic["girlStr"]=data["girlStr"];
		dic["plotStr"]=data["plotStr"];
		dic["achvStr"]=data["achvStr"];
		dic ["charm"] = data ["charm"];
		dic ["gold"] = data ["gold"];
		dic ["isSign"] = data ["isSign"];

		Debug.Log("上传服务器："+NGUIJson.jsonEncode(dic));

		// Uses the callback-free Send, so a failure here only sets IsNetErr and never triggers the
		// offline fallback.
		Instance.Send(NetConfig.DATASAVEALL,HTTPSend.DataForm(dic));

	}

	private void DataParse(string dataStr, CallBack callBack)
	{
		Debug.Log("respond:"+dataStr);
		
		Hashtable json=(Hashtable)NGUIJson.jsonDecode(dataStr);
		// Every reply is expected to carry "status" and "message". On "error" the message is shown
		// to the player; otherwise the "data" table goes to the callback, if there is one.
		string status=json["status"].ToString();
		string message=json["message"].ToString ();
		if(status.Equals("error"))
		{
			ViewMsg.SimpleOpen(message);
		}else
		{
			Hashtable dataBody=(Hashtable)json["data"];

			//Back to function
			if(callBack!=null) callBack(dataBody); 
		}
	}

	public void ReConnect()
	{
		// Replays the last callback Send, including the offline-id and snapshot steps that run
		// before the request.
		StartCoroutine(IESend(curUrl,curForm,curCallBack));
	}

	public void NoConnect(CallBack callBack)
	{
		Debug.Log ("not connect");
		// Everything below runs only when HTTPSend.IsLogin is true; otherwise no local data is
		// parsed and the callback never runs.
		IsNetErr=true;

		//没有得到服务器数据加载本地数据
		if(HTTPSend.IsLogin)
		{
			//第一次离线登陆
			if(HTTPSend.NewPlayer)
			{
				// A new player without a connection starts from the bundled GameFiles/DataStr
				// text. That text is saved as the snapshot and parsed for the callback, and the
				// player is marked as offline with ID -1 and NewPlay 1.
				TextAsset Newfiles = Resources.Load<TextAsset>("GameFiles/DataStr");
				ES2.Save(Newfiles.text.Trim(),DataBase.dynamicPath+"/DataStr.txt");
				DataParse(Newfiles.text.Trim(),callBack);
				HTTPSend.NewPlayer=false;
				PlayerPrefs.SetString("ID","-1");
				PlayerPrefs.SetInt("NewPlay",1);
				Debug.Log("第一次离线登陆初始化");
			}
			
			//断网有无本地数据
			else if(!ES2.Exists(DataBase.dynamicPath+"DataStr.txt"))
			{	
				// With no saved snapshot, only a player still on id -1 gets the bundled
				// Files/DataStr data; a player with a real id gets the save error box instead.
				if(PlayerInfo.ID=="-1")
				{	//第一次离线登陆
					TextAsset files = Resources.Load<TextAsset>("Files/DataStr");
					ES2.Save(files.text.Trim(),DataBase.dynamicPath+"/DataStr.txt");
					DataParse(files.text.Trim(),callBack);
				}else
				{	//之前没有通信成功过
					Debug.Log ("ID:"+PlayerInfo.ID);
					ViewMsg.SaveErr();
				}
			}else
			{	//除第一次离线登陆外的所有离线状态
				// In every other offline case, the last saved snapshot stands in for the server
				// reply.
				string datastr=ES2.Load<string>(DataBase.dynamicPath+"/DataStr.txt");
				DataParse(datastr,callBack);
			}
		}
	}	

	//从离线状态转换到在线状态
	public void NewPlayerFastLogin()
	{
		// Gets a server id for a player who has only played offline, then runs the fast login with
		// MainControl.LoginSuccess as its callback.
		ViewMsg.NetBoxEnable (true);
		Debug.Log("离线玩过，上线服务器自动获得ID");
		StartCoroutine(IENewPlayerFastLogin());
	}

	IEnumerator IENewPlayerFastLogin()
	{
		ViewMsg.NetBoxEnable (true);
		WWW idRespond = new WWW(NetConfig.USRINFO, HTTPSend.DataForm(HTTPSend.BaseTable()));
		yield return idRespond;
		Debug.Log("playerID:"+idRespond.text.Trim());
		ViewMsg.NetBoxEnable (false);
		if(idRespond.error==null)
		{
			Hashtable json=(Hashtable)NGUIJson.jsonDecode(idRespond.text.Trim());
			Hashtable dataBody=(Hashtable)json["data"];
			
			// This reply carries the id under "userID", unlike the "id" key read in IESend.
			string id=dataBody["userID"].ToString();
			
			PlayerInfo.SetID(id);
			Debug.Log("id:"+PlayerInfo.ID+"    "+id);
			
			HTTPSend.FastLogin (new CallBack(MainControl.LoginSuccess));
		}
		idRespond.Dispose();
	}
}
