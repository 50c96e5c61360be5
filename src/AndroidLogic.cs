/*
 * Connects the game to the Android activity and to HTTPSend for login, in-app payment and ads. A
 * fixed table maps five product keys to pay codes, names and price strings. Each Buy method
 * records its key in curProductID and passes a JSON body to the activity's Pay method. PaySuccess
 * then picks a confirmation route by Channel.CurChannel and, except on UC, hands Result as the
 * callback, which copies returned totals into PlayerInfo. Because curProductID is shared,
 * PaySuccess and Result always describe whichever purchase was started last.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class AndroidLogic : MonoBehaviour
{
	private static AndroidLogic instance;	
	public bool ForceLogin;  
	/// <summary>
	/// Set by every Buy method before paying and read later by PaySuccess and Result, so a purchase
	/// must start through a Buy method.
	/// </summary>
	private int curProductID;

	[DllImport("__Internal")]
	private static extern void _Pay(string body);

	/// <summary>
	/// Keyed by the same ints the Buy methods use; each value's string price is what PaySuccess
	/// forwards to the channel payment requests.
	/// </summary>
	private Dictionary<int,Product> ProductDic = new Dictionary<int,Product>();
	public string UserID = string.Empty;  //强制登录ID
	/// <summary>
	/// Finds the component on the object tagged Android on first access and caches it; that object
	/// must exist in the scene.
	/// </summary>
	public static AndroidLogic Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindWithTag("Android").GetComponent<AndroidLogic>();
			}
			return instance;
		}		
	}	
	private AndroidLogic() { }
		// Use this for initialization
	void Start () {
		// Keys 1001 to 1003 match BuyGold's 1000 + id + 1 mapping; 1100 and 1200 are the two gift
		// packs.
		ProductDic.Add(1001,new Product("1001","001","60金砖","600"));
		ProductDic.Add(1002,new Product("1002","002","150金砖","1200"));
		ProductDic.Add(1003,new Product("1003","003","390金砖","3000"));
		ProductDic.Add(1100,new Product("1100","004","金砖礼包","1200"));
		ProductDic.Add(1200,new Product("1200","005","鸡腿礼包","600"));
	}	

	/// <summary>
	/// ForceLogin wins over channel; GENERAL, IOS, WO, MIGU and AiGame log in through the server
	/// directly, and every other channel goes through the activity's Login.
	/// </summary>
	public void Login() {
		if(ForceLogin)
			HTTPSend.ForceLogin(MainControl.LoginSuccess,UserID);
		else if(Channel.CurChannel == Channel.ChannelCode.GENERAL || Channel.CurChannel == Channel.ChannelCode.IOS || Channel.CurChannel == Channel.ChannelCode.WO || Channel.CurChannel == Channel.ChannelCode.MIGU || Channel.CurChannel == Channel.ChannelCode.AiGame)
			HTTPSend.FastLogin(MainControl.LoginSuccess);
		else 
			SdkLogin();
	}
		
	void SdkLogin(){ 
		Debug.Log("SdkLogin");
		string str = string.Empty;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call("Login",new object[]{str});
	}

	/// <summary>
	/// Stores the message as the player ID before FastLogin, so the login request is built with it.
	/// </summary>
	public void SDKLoginSuccess(string msg) {
		ViewMsg.ShowTip(Vector3.zero,msg);
		PlayerInfo.SetID(msg);
		Debug.Log("登录成功！！！！");
		HTTPSend.FastLogin(MainControl.LoginSuccess);	
	}

	public void BuyGoldGift() {
		curProductID = 1100;
		Pay(GetPayBody(1100));
	}
	public void BuyPhyGift() {
		curProductID = 1200;
		Pay(GetPayBody(1200));
	}
	// id 0 -> 2
	public void BuyGold(int id) {
		// id 0 gives 1001 and 2 gives 1003; an id mapping outside the dictionary keys throws
		// KeyNotFoundException in GetPayBody.
		curProductID = 1000 + id + 1;	
		Pay(GetPayBody(curProductID));
	}
	/// <summary>
	/// Combines player identity with the product's id, pay code, name and price string into the
	/// JSON the activity receives.
	/// </summary>
	private string GetPayBody(int id) {
		Product pro = ProductDic[id];
		Hashtable table = new Hashtable();
		table["id"] = PlayerInfo.ID;
		table["deviceID"] = PlayerInfo.DeviceID;
		table["productID"] = pro.id;
		table["payCode"] = pro.payCode;
		table["productName"] = pro.name;
		table["productPrice"] = pro.price;	
		return NGUIJson.jsonEncode(table);
	}
	private void Pay(string body) {
		ViewMsg.NetBoxShowTime();
		Debug.Log("body:" + body);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call("Pay",new object[]{body});
	}
	/// <summary>
	/// UC only shows the given text; IOS, MIGU, WO and AiGame send curProductID with its price
	/// string; all other channels ask the server for the gold total.
	/// </summary>
	public void PaySuccess(string str) {
		if (Channel.CurChannel == Channel.ChannelCode.UC)
		{
			ViewMsg.ShowTip(Vector3.zero,str);
		}
		else if (Channel.CurChannel == Channel.ChannelCode.IOS)
		{
			HTTPSend.IOSPay(curProductID,ProductDic[curProductID].price,Result);
		}
		else if (Channel.CurChannel == Channel.ChannelCode.MIGU)         //咪咕
		{
			HTTPSend.MIGUPay(curProductID,ProductDic[curProductID].price,Result);
		}
		else if (Channel.CurChannel == Channel.ChannelCode.WO)            //联通
		{
			HTTPSend.WOPay(curProductID,ProductDic[curProductID].price,Result);
		}
		else if (Channel.CurChannel == Channel.ChannelCode.AiGame)           //微基地
		{
			HTTPSend.AiGamePay(curProductID,ProductDic[curProductID].price,Result);
		}
		else
		{
			HTTPSend.GetGold(Result);
		}
	}

	/// <summary>
	/// Parses gold, charm and two flags where "1" means true; a missing key throws. Only a gold
	/// total above the current one is applied, so a response without a gold increase leaves charm
	/// and flags untouched too.
	/// </summary>
	public void Result(Hashtable table)
	{
		int gold = int.Parse(table["gold"].ToString());
		bool maxChicken = table["maxChicken"].ToString().Equals("1");
		bool plotCool = table["plotCool"].ToString().Equals("1");
		int charm = int.Parse(table["charm"].ToString());
		if(gold > PlayerInfo.Gold)
		{
			PlayerInfo.SetGold(gold);
			PlayerInfo.SetCharm(charm);
			PlayerInfo.SetMaxChicken(maxChicken);
			PlayerInfo.SetPlotCool(plotCool);
			// The 1200 gift also adds 10 through ChickenAdd on top of the returned totals.
			if (curProductID == 1200)
			{
				PlayerInfo.ChickenAdd(10);
			}
			PlayerInfo.BuyGift(curProductID);
			ViewNav.InfoUpdate();
			ViewStore.InfoSync();
		}
	}

	public void DebugTip(string str) {
		ViewMsg.ShowTip(Vector3.zero,str);
	}
	public void ShowAD(string type)
	{
		// Ads are only requested on the QIHOO channel; other channels return at once.
		if (Channel.CurChannel != Channel.ChannelCode.QIHOO)
		{
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call("ShowAD",new object[]{type});
	}
}
