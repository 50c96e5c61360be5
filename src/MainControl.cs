/*
 * Starts login on the first frame, copies the login data into the player state, then opens the nav
 * panel.
 */
using UnityEngine;
using System.Collections;

public class MainControl : MonoBehaviour {

	void Start ()
	{
		AndroidLogic.Instance.Login();
	}

	//登录成功：服务器或本地的玩家数据
	public static void LoginSuccess(Hashtable data)
	{
		// A missing userID keeps the stored ID. Each flag counts as set only when its value prints
		// as "1", so a JSON number 1 decoded as a double still matches.
		if(data["userID"]!=null)
		{
			PlayerInfo.SetID(data["userID"].ToString());
		}
		PlayerInfo.SetGold(int.Parse(data["gold"].ToString()));
		PlayerInfo.SetCharm(int.Parse(data["charm"].ToString()));
		PlayerInfo.SetMaxChicken(data["maxChicken"].ToString().Equals("1"));
		PlayerInfo.SetPlotCool(data["plotCool"].ToString().Equals("1"));
		GirlManage.Instance.SetGirlStr(data["girlStr"].ToString());
		PlotManage.Instance.SetPlotStr(data["plotStr"].ToString());
		ViewNav.SimpleOpen();
	}
}
