/*
 * Loads the achievement table from the Files/Achv JSON resource on first use and keeps it cached.
 * It then sets each achievement's state from the saved data file DataStr.txt and from story
 * progress read through PlotManage. GetAward asks the server for an award; its answer sets the
 * gold, marks the achievement claimed and refreshes the achievement and nav views.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AchvManage {
	private static List<Achv> achvs;

	//成就表 Resources/Files/Achv
	private static List<Achv> Achvs
	{
		get {
			if(achvs==null)
			{
				achvs=new List<Achv>();
				foreach(Hashtable row in (ArrayList)NGUIJson.jsonDecode(Resources.Load<TextAsset>("Files/Achv").text))
				{
					Achv achv=new Achv();
					achv.id=Convert.ToInt32(row["id"]);
					achv.des=row["des"].ToString();
					achv.award=Convert.ToInt32(row["award"]);
					achvs.Add(achv);
				}
			}
			return achvs;
		}
	}

	public static int AchvCount { get { return Achvs.Count; } }

	public static Achv GetAchv(int i)
	{
		return Achvs[i];
	}

	//achvStr里有的已领取，达成的待领取，其余未完成
	public static void CheckState()
	{
		string str=ES2.Load<string>(DataBase.dynamicPath+"DataStr.txt");
		Hashtable data=(Hashtable)((Hashtable)NGUIJson.jsonDecode(str))["data"];
		Hashtable got=(Hashtable)NGUIJson.jsonDecode(data["achvStr"].ToString());

		foreach(Achv achv in Achvs)
		{
			Story story=PlotManage.GetStory(achv.id%100);
			int kind=achv.id/100;
			// The id holds both the kind and the story: id 203 is kind 2 for story 3, and it
			// counts as reached once story 3 has failed at least three times.
			bool reached=(kind==1&&story.pass>0)||(kind==2&&story.failCount>=3)||(kind==3&&story.complete>=100);
			achv.state=got.ContainsKey(achv.id.ToString())?AchvStatus.COMPLETED:(reached?AchvStatus.UNCLAIMED:AchvStatus.INCOMPLETE);
		}
	}

	//领取第i个成就的奖励
	public static void GetAward(int i)
	{
		Achv achv=GetAchv(i);
		HTTPSend.AchvAward(achv.id,delegate(Hashtable table)
		{
			PlayerInfo.SetGold(int.Parse(table["gold"].ToString()));
			achv.state=AchvStatus.COMPLETED;
			ViewAchv.AwardSuccess();
			ViewNav.InfoUpdate();
		});
	}
}
