/*
 * Builds player requests and applies game rewards and costs. Login, online data saves and purchase
 * confirmations go to the server through MsgSend, each as a form whose single msg field holds the
 * JSON of BaseTable plus request fields. Sign-in, plot endings, quiz, achievements, ball draws,
 * stamina refills, prop purchases and offline payments instead load the JSON save DataStr.txt,
 * edit its data table, save it back, then call SynchronizeAll and the callback in that order.
 * Counters are read with int.Parse(ToString()) so a value stored as a string or an int reads the
 * same.
 */
using UnityEngine;
using System.Collections;

public static class HTTPSend 
{
	#region
	/// <summary>
	/// Set by FastLogin when the ID is -1 and newPlay is 0; nothing here clears it.
	/// </summary>
	public static bool NewPlayer;
	#endregion

	#region//登录
	/// <summary>
	/// Set to true by every FastLogin call, before the request goes out.
	/// </summary>
	public static bool IsLogin = false;
	public static void FastLogin(MsgSend.CallBack callBack) 
	{
		Hashtable table = BaseTable();
        // With no save file the player is reset to ID -1 and the NewPlay preference to 0.
        if (!ES2.Exists(DataBase.dynamicPath + "DataStr.txt"))
        {
            PlayerInfo.SetID("-1");
            PlayerPrefs.SetInt("NewPlay", 0);
        }
		// Re-reads PlayerInfo.ID after the possible SetID call, since BaseTable captured it before
		// that call.
		table["ID"] = PlayerInfo.ID;
		IsLogin = true;
		if (PlayerInfo.ID == "-1" && PlayerInfo.newPlay == 0)
		{
			NewPlayer = true;
		}
		// An online player still at ID -1 with nonzero newPlay takes NewPlayerFastLogin; every
		// other case sends USRINFO, offline ones after raising MsgSend.IsNetErr.
		if (Application.internetReachability != NetworkReachability.NotReachable && PlayerInfo.ID == "-1" && PlayerInfo.newPlay != 0)
		{
			MsgSend.Instance.NewPlayerFastLogin();
		}
		else
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				MsgSend.IsNetErr = true; 
			}
			MsgSend.Instance.Send(NetConfig.USRINFO,DataForm(table),callBack);
		}
	}

	/// <summary>
	/// Sends USRINFO for the given ID instead of the stored one.
	/// </summary>
	public static void ForceLogin(MsgSend.CallBack callBack,string id) 
	{
		Hashtable table = BaseTable();
		table["ID"] = id;
		MsgSend.Instance.Send(NetConfig.USRINFO,DataForm(table),callBack);
	}
	#endregion

	#region//签到
	public static void Sign(MsgSend.CallBack callBack)
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");


        Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];

        // Missing totals default to "0" so the int.Parse calls below can read them.
        if (data["charm"] == null)
        {
            data["charm"] = "0";
        }
        if (data["gold"] == null)
        {
            data["gold"] = "0";
        }
		int phyAdd = 0;
		data["isSign"] = 1;
		// Unity's integer Random.Range excludes its max, so propID is 0 to 7, each equally likely,
		// and the default case is never reached.
		int propID = UnityEngine.Random.Range(0,8);
		switch(propID)
		{
		case 0:
		{
			// For example gold "35" with propID 0 becomes 65, stored as an int.
			data["gold"] = int.Parse(data["gold"].ToString()) + 30;
		}
		break;
		case 1:
		{
			// Stamina rolls 1 and 5 only set phyAdd, which reaches the callback but is not written
			// to the save.
			phyAdd = 5;
		}
		break;
		case 2:
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 10;
		}
		break;
		case 3:
		{
			data["charm"] = int.Parse(data["charm"].ToString()) + 10;
		}
		break;
		case 4:
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 20;
		}
		break;
		case 5:
		{
			phyAdd = 5;
		}
		break;
		case 6:
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 10;
		}
		break;
		case 7:
		{
			data["charm"] = int.Parse(data["charm"].ToString()) + 20;
		}
		break;
		default:
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 10;
		}
		break;
		}	

		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();

		// The callback gets identity fields plus the new gold and charm, the rolled propID and
		// phyAdd.
		Hashtable sentTable = BaseTable();
		sentTable["gold"] = data["gold"];
		sentTable["charm"] = data["charm"];
		sentTable["propID"] = propID;
		sentTable["phyAdd"] = phyAdd;
		callBack(sentTable);
	}
	#endregion

	#region//数据保存 网络断开
	public static void DataSave()	//保存少女性格数据，不会出现过场消费金币
	{
		// Offline, girl and plot strings go into the local save; online they are sent as DATASAVE
		// with no callback.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
            string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
            Debug.Log("====" + str);
			Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
			Hashtable data = (Hashtable)table["data"];
			data["girlStr"] = GirlManage.Instance.GetGirlStr();
			data["plotStr"] = PlotManage.Instance.GetPlotStr();
			table["data"] = data;
            string data_str = NGUIJson.jsonEncode(table);
            Debug.Log("data2" + data_str);
            ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		}
		else
		{
			Hashtable table = BaseTable();
			table["girlStr"] = GirlManage.Instance.GetGirlStr();
			table["plotStr"] = PlotManage.Instance.GetPlotStr();
			MsgSend.Instance.Send(NetConfig.DATASAVE,DataForm(table));
		}
	}
	#endregion

	#region//结局
	public static void PlotEnd(string result,string firstPass,MsgSend.CallBack callBack)
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
        Debug.Log("====" + str);
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];
		data["result"] = result;
		// A null result argument is stored as "0"; the reward branch below still tests the
		// argument itself.
		if (data["result"] == null)
		{
			data["result"] = "0";
		}
		data["firstPass"] = firstPass;
		data["plotStr"] = PlotManage.Instance.GetPlotStr();
		Debug.Log("plotStr" + data["plotStr"].ToString());
		data["charmAdd"] = 0;
		data["goldAdd"] = 0;

		// A first-pass win adds 30 charm, a repeat win 2 to 4, anything else 1 or 2, since Range's
		// max is exclusive.
		if(result == "1")
		{
			if(firstPass == "1")
			{		
				data["charmAdd"] = 30;
			}
			else
			{
				data["charmAdd"] = UnityEngine.Random.Range(2,5);
			}
		}
		else
		{
			data["charmAdd"] = UnityEngine.Random.Range(1,3);
		}
		// A 10 percent roll adds 1 to 9 gold; otherwise goldAdd stays 0.
		if(UnityEngine.Random.Range(0,100) < 10)
		{
			data["goldAdd"] = UnityEngine.Random.Range(1,10);
		}
		if (data["charm"] == null)
		{
			data["charm"] = "0";
		}
		if (data["gold"] == null)
		{
			data["gold"] = "0";
		}
		// Example: charm "12", a repeat win rolling 3 and no gold roll give charm 15 and gold
		// unchanged.
		data["charm"] = int.Parse(data["charm"].ToString()) + int.Parse(data["charmAdd"].ToString());
		data["gold"] = int.Parse(data["gold"].ToString()) + int.Parse(data["goldAdd"].ToString());
		
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        Debug.Log("data" + data_str);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();
		// The callback gets the whole data table, including charmAdd and goldAdd.
		callBack(data);
	}
	#endregion
	//QA over
	#region//知识问答结束
	public static void FAQEnd(int correctNum,MsgSend.CallBack callBack) 
	{
        // Adds one gold per correct answer; the save must already hold gold, as no default is
        // applied here.
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];
		
		data["gold"] = int.Parse(data["gold"].ToString()) + correctNum;
		
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();
		callBack(data);
	}
	#endregion

	#region//成就奖励
	public static void AchvAward(int achvID,MsgSend.CallBack callBack) 
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];

		// achvStr is a JSON string nested inside the save, decoded here and re-encoded after this
		// achievement's key is set to 1.
		Hashtable achv = (Hashtable)NGUIJson.jsonDecode(data["achvStr"].ToString());

		// Integer division picks the tier: 1xx and 2xx give 5 gold, 3xx gives 10 (305 → kind 3 →
		// +10); any other kind gives none but is still marked done.
		int kind = achvID / 100;
		if (kind == 1)
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 5;
		}
		else if (kind == 2)
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 5;
		}
		else if (kind == 3)
		{
			data["gold"] = int.Parse(data["gold"].ToString()) + 10;
		}

		achv[achvID.ToString()] = 1;
		data["achvStr"] = NGUIJson.jsonEncode(achv);
		Debug.Log("achvStr" + data["achvStr"]);
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();

		Hashtable sentTable = BaseTable();
		sentTable["achvID"] = achvID;
		sentTable["gold"] = data["gold"];
		// The tier goes back to the caller under the key str.
		sentTable["str"] = kind;
		callBack(sentTable);
	}
	#endregion

	#region//摇彩球
	public static void BallAward(string gold,MsgSend.CallBack callBack)
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];

        if (data["gold"] == null)
        {
            data["gold"] = "0";
        }
		// Each draw costs 2 gold and pays the drawn amount capped at 5: gold 10 with a draw of "8"
		// ends at 13.
		data["gold"] = int.Parse(data["gold"].ToString()) - 2;
		int goldAdd = int.Parse(gold);
		goldAdd = System.Math.Min(goldAdd, 5);
		data["gold"] = int.Parse(data["gold"].ToString()) + goldAdd;		
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();

		Hashtable sentTable = BaseTable();
		sentTable["gold"] = data["gold"];
		callBack(sentTable);
	}
	#endregion

	#region//少女充满体力
	public static void GirlFullPhy(MsgSend.CallBack callBack) 
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];

		// Costs 5 gold when at least 5 are held; otherwise result is error and gold stays, though
		// the save is written and synced either way.
		data["result"] = int.Parse(data["gold"].ToString()) >= 5 ? "success" : "error";		
		if (data["result"].Equals("success"))
		{
			data["gold"] = int.Parse(data["gold"].ToString()) - 5;
		}
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();
		callBack(data);
	}
	#endregion

	#region//体力满值
	public static void PlotCool(MsgSend.CallBack callBack) 
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];
		
		// Same 5-gold rule as GirlFullPhy, with result telling the caller whether it charged.
		data["result"] = int.Parse(data["gold"].ToString()) >= 5 ? "success" : "error";		
		if (data["result"].Equals("success"))
		{
			data["gold"] = int.Parse(data["gold"].ToString()) - 5;
		}
		table["data"] = data;
        string data_str = NGUIJson.jsonEncode(table);
        ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
		MsgSend.Instance.SynchronizeAll();
		callBack(data);
	}
	#endregion

	#region//购买道具
	public static void BuyProp(string propID,MsgSend.CallBack callBack) 
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];

		int price = 0;
		// Prices: 0 costs 20; 1 costs 60 and sets maxChicken; 2 costs 120 and sets plotCool; 3, 4
		// and 5 cost 50, 150 and 300 for +50, +170 and +350 charm; any other ID costs 300 with no
		// effect.
		switch(int.Parse(propID))
		{
		case 0:
		{
			price = 20;
		}
		break;
		case 1:
		{
			price = 60;
			data["maxChicken"] = "1";
		}
		break;
		case 2:
		{
			price = 120;
			data["plotCool"] = "1";
		}
		break;
		case 3:
		{
			price = 50;
			data["charm"] = int.Parse(data["charm"].ToString()) + 50;
		}
		break;
		case 4:
		{
			price = 150;
			data["charm"] = int.Parse(data["charm"].ToString()) + 170;
		}
		break;
		case 5:
		{
			price = 300;
			data["charm"] = int.Parse(data["charm"].ToString()) + 350;
		}
		break;
		default:
		{
			price = 300;
		}
		break;
		}
		// Flags and charm set above are only kept when affordable; on failure nothing is saved,
		// e.g. gold 100 against prop 2 at 120 returns error with gold 100.
		data["result"] = "error";
		if(int.Parse(data["gold"].ToString()) - price >= 0)
		{
			data["gold"] = int.Parse(data["gold"].ToString()) - price;
			data["result"] = "success";
			table["data"] = data;
            string data_str = NGUIJson.jsonEncode(table);
            ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
			MsgSend.Instance.SynchronizeAll();

			// Success reports charm and both flags so the caller can update them along with gold.
			Hashtable sentTable = BaseTable();
			sentTable["propID"] = propID;
			sentTable["gold"] = data["gold"];
			sentTable["result"] = data["result"];
			sentTable["charm"] = data["charm"];
			sentTable["maxChicken"] = data["maxChicken"];
			sentTable["plotCool"] = data["plotCool"];
			callBack(sentTable);
		}
		else
		{
			Hashtable sentTable = BaseTable();
			sentTable["propID"] = propID;
			sentTable["gold"] = data["gold"];
			sentTable["result"] = data["result"];
			callBack(sentTable);
		}
	}
	#endregion

	#region//内购
	/// <summary>
	/// Asks the server for the player's gold, sending only BaseTable.
	/// </summary>
	public static void GetGold(MsgSend.CallBack callBack)
	{
		MsgSend.Instance.Send(NetConfig.GETGOLD,DataForm(BaseTable()),callBack);
	}

	#endregion
	#region//IOS内购
	/// <summary>
	/// Always sent to the server, with the product key as itemID and its price string as amount.
	/// </summary>
	public static void IOSPay(int itemID,string price,MsgSend.CallBack callBack)
	{
		Hashtable table = BaseTable();
		table["itemID"] = itemID;
		table["amount"] = price;
		MsgSend.Instance.Send(NetConfig.IOSPAY,DataForm(table),callBack);
	}
	#endregion

	#region//MIGU内购
	public static void MIGUPay(int itemID,string price,MsgSend.CallBack callBack)
	{
		// Offline, the purchase is credited locally by OfflinePay; online it goes to the server as
		// MIGUPay.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			OfflinePay(itemID,price,callBack);
		}
		else
		{
			Hashtable table = BaseTable();
			table["itemID"] = itemID;
			table["amount"] = price;
			MsgSend.Instance.Send(NetConfig.MIGUPay,DataForm(table),callBack);
		}
	}

	#endregion
	#region//WO内购
	public static void WOPay(int itemID,string price,MsgSend.CallBack callBack)
	{
		// Same offline fallback as MIGUPay, sent online as WOPay.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			OfflinePay(itemID,price,callBack);
		}
		else
		{
			Hashtable table = BaseTable();
			table["itemID"] = itemID;
			table["amount"] = price;
			MsgSend.Instance.Send(NetConfig.WOPay,DataForm(table),callBack);
		}
	}

	#endregion
	#region//微基地官网微信支付
	public static void AiGamePay(int itemID,string price,MsgSend.CallBack callBack)
	{
		// Same offline fallback as MIGUPay, sent online as AiGamePay.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			OfflinePay(itemID,price,callBack);
		}
		else
		{
			Hashtable table = BaseTable();
			table["itemID"] = itemID;
			table["amount"] = price;
			MsgSend.Instance.Send(NetConfig.AiGamePay,DataForm(table),callBack);
		}
	}

	#endregion
	#region//基础表
	/// <summary>
	/// Identity fields carried by every server request and several callback tables; Channel is sent
	/// as the enum member's name.
	/// </summary>
	public static Hashtable BaseTable() 
	{
		Hashtable table = new Hashtable();
		table["VersionCode"] = PlayerInfo.VersionCode;  //版本号
		table["ID"] = PlayerInfo.ID;
		table["DeviceID"] = PlayerInfo.DeviceID;
		table["Channel"] = Channel.CurChannel.ToString();
		return table;
	}
	#endregion
	/// <summary>
	/// Wraps the whole table as JSON in one form field named msg.
	/// </summary>
	public static WWWForm DataForm(Hashtable table) 
	{
		WWWForm form = new WWWForm();
		form.AddField("msg", NGUIJson.jsonEncode(table));
		return form;
	}
	#region old pay system

	public static void OfflinePay(int itemID,string price,MsgSend.CallBack callBack)
	{
        string str = ES2.Load<string>(DataBase.dynamicPath + "/" + "DataStr.txt");
		Hashtable table = (Hashtable)NGUIJson.jsonDecode(str);
		Hashtable data = (Hashtable)table["data"];
        if (data["gold"] == null)
        {
            data["gold"] = "0";
        }
        if (data["charm"] == null)
        {
            data["charm"] = "0";
        }

		int itemPrice = int.Parse(price);
		// Only prices above 500 are credited; the AndroidLogic prices are all 600 or more, so each
		// listed product passes.
		if (itemPrice > 500)
		{

			// 1001 adds 60 gold, 1002 adds 150, 1003 adds 390, any other ID under 1100 adds 60;
			// 1100 sets plotCool with +50 charm and +100 gold; 1200 sets maxChicken with +60 gold;
			// other IDs change nothing but are still saved.
			if(itemID < 1100)  //钻石
			{
				if(itemID == 1001)
				{
					data["gold"] = int.Parse(data["gold"].ToString()) + 60;
				}
				else if(itemID == 1002)
				{
					data["gold"] = int.Parse(data["gold"].ToString()) + 150;
				}
				else if(itemID == 1003)
				{
					data["gold"] = int.Parse(data["gold"].ToString()) + 390;
				}
				else
				{
					data["gold"] = int.Parse(data["gold"].ToString()) + 60;
				}
			}
			else if(itemID == 1100) //钻石大礼包
			{
				data["plotCool"] = "1";
				data["charm"] = int.Parse(data["charm"].ToString()) + 50;
				data["gold"] = int.Parse(data["gold"].ToString()) + 100;
			}
			else if(itemID == 1200) //体力
			{
				data["maxChicken"] = "1";
				data["gold"] = int.Parse(data["gold"].ToString()) + 60;
			}
			
			table["data"] = data;
            string data_str = NGUIJson.jsonEncode(table);
            ES2.Save(data_str, DataBase.dynamicPath + "/" + "DataStr.txt");
			// Reports totals in the same keys Result parses, without calling SynchronizeAll.
			Hashtable sentTable = BaseTable();
			sentTable["maxChicken"] = data["maxChicken"];
			sentTable["gold"] = data["gold"];
			sentTable["charm"] = data["charm"];
			sentTable["plotCool"] = data["plotCool"];
			callBack(sentTable);
		}
		else
		{
			ViewMsg.SimpleOpen("商品金额不符");
		}
	}

	/// <summary>
	/// Adds six default keys to the given table and returns that same table; Hashtable.Add throws
	/// ArgumentException if any key already exists. chips takes i.
	/// </summary>
	public static Hashtable GetNewCard(Hashtable card, int i)
	{
		card.Add("strengLev", 0);
		card.Add("exp", 0);
		card.Add("star", null);
		card.Add("own", 0);
		card.Add("chips", i);
		card.Add("awaken", 0);
		return card;
	}
	#endregion
}
