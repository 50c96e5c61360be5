/*
 * Keeps the player's ID and new-player flag in PlayerPrefs, so they outlast the session. Gold,
 * charm, the two flags and the chicken count are static properties that only the setters here
 * change.
 */
using UnityEngine;

//玩家信息：ID与新玩家标记存在PlayerPrefs里，其余为本次游戏的数据
public class PlayerInfo {
	public const string VersionCode="1";

	public static string DeviceID { get { return SystemInfo.deviceUniqueIdentifier; } }
	/// <summary>
	/// Gives "-1" until SetID has stored an ID.
	/// </summary>
	public static string ID { get { return PlayerPrefs.GetString("ID","-1"); } }
	public static int newPlay { get { return PlayerPrefs.GetInt("NewPlay",0); } }

	public static int Gold { get; private set; }
	public static int Charm { get; private set; }
	public static bool MaxChicken { get; private set; }
	public static bool PlotCool { get; private set; }
	public static int Chicken { get; private set; }

	public static void SetID(string id) { PlayerPrefs.SetString("ID",id); }
	public static void SetGold(int gold) { Gold=gold; }
	public static void SetCharm(int charm) { Charm=charm; }
	public static void SetMaxChicken(bool maxChicken) { MaxChicken=maxChicken; }
	public static void SetPlotCool(bool plotCool) { PlotCool=plotCool; }
	public static void ChickenAdd(int num) { Chicken+=num; }
	/// <summary>
	/// An equal amount counts as enough: with 50 gold, GoldEnough(50) is true.
	/// </summary>
	public static bool GoldEnough(int gold) { return Gold>=gold; }

	//记录买过的礼包
	public static void BuyGift(int productID) { PlayerPrefs.SetInt("BuyGift"+productID,1); }
}
