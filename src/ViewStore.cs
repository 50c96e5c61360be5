/*
 * Copies the player's gold into the store panel's label, finding the label again on each call.
 */
using UnityEngine;

public class ViewStore {
	//商店显示玩家的金砖
	public static void InfoSync()
	{
		ViewGlobal.UIRoot.transform.Find("StorePanel/Gold").GetComponent<UILabel>().text=PlayerInfo.Gold.ToString();
	}
}
