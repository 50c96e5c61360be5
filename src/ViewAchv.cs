/*
 * Shows the achievement panel. On first Open, one row per achievement is cloned from a hidden
 * template and named achv_<index>. Every Open then refreshes which of each row's Value, Get and
 * Complete parts are visible, based on the achievement's state. Clicking Get asks AchvManage for
 * the award using the row's index, and AwardSuccess later switches that remembered row to
 * completed.
 */
using UnityEngine;

public class ViewAchv  {
	private static bool isInit;
	
	private static GameObject Panel;
	private static GameObject grid;
	private static GameObject  curSelect;
	public static void Open()
	{
		Init();
		Panel.SetActive(true);
		Refresh();
	}
	
	private static void Init()
	{
		if(!isInit)
		{
			isInit=true;
			
			Panel=ViewGlobal.UIRoot.transform.Find("NavPanel/AchvPanel").gameObject;
			
			grid=Panel.transform.Find("Panel/Grid").gameObject;
			GameObject item=Panel.transform.Find("SourceItem").gameObject;
			item.SetActive(false);

			//成就的种类
			for(int i=0;i<AchvManage.AchvCount;i++)
			{	

				Achv achv=AchvManage.GetAchv(i);
				GameObject curItem=NGUITools.AddChild(grid,item);
				curItem.SetActive(true);
				curItem.name="achv_"+i;

				curItem.transform.Find("Label").GetComponent<UILabel>().text=achv.des;
				curItem.transform.Find("Add").GetComponent<UILabel>().text="+"+achv.award;

				EventDelegate.Set(curItem.transform.Find("Get").GetComponent<UIButton>().onClick,GetAward);
				//Get按钮被点击了

			}
		}
	}

	private static void Refresh()
	{
		AchvManage.CheckState();
		int i=0;
		// Rows are matched to achievements by child order, so the grid must keep its children in
		// creation order, with exactly one row per achievement.
		foreach(Transform child in grid.transform)
		{
			child.transform.Find("Value").gameObject.SetActive(false);
			child.transform.Find("Get").gameObject.SetActive(false);
			child.transform.Find("Complete").gameObject.SetActive(false);

			Achv achv=AchvManage.GetAchv(i);
			if(achv.state==AchvStatus.COMPLETED)	//已完成
			{
				child.transform.Find("Complete").gameObject.SetActive(true);

			}else if(achv.state==AchvStatus.INCOMPLETE)	//未完成，继续X/X
			{
				//找出对应值assign给它
				int idnum=achv.id%100;
				// The id splits into a category and a story: 215 gives category 2 and story 15.
				// Category 2 shows failCount out of 3, category 3 shows complete out of 100, and
				// category 1 shows 0/1.
				Story story=PlotManage.GetStory(idnum);

				child.transform.Find("Value").gameObject.SetActive(true);

				if(achv.id/100==1)	//故事线
				{
					child.transform.Find("Value").GetComponent<UILabel>().text="0/1";
				}else if(achv.id/100==2	)
				{
					child.transform.Find("Value").GetComponent<UILabel>().text=story.failCount+"/3";
				}else if(achv.id/100==3)
				{
					child.transform.Find("Value").GetComponent<UILabel>().text=story.complete+"/100";
				}

			}else if(achv.state==AchvStatus.UNCLAIMED)	//达成了但是没有领取 green button 领取
			{
				child.transform.Find("Get").gameObject.SetActive(true);
			}
			i++;
		}
	}

	//获得成就奖励
	private static void GetAward()
	{//achv_id
		// curSelect keeps the clicked button for AwardSuccess. Substring(5) drops the "achv_"
		// prefix, so row achv_12 passes 12.
		curSelect=UIButton.current.gameObject;

		string str=UIButton.current.transform.parent.name.Substring(5);
		AchvManage.GetAward(int.Parse(str));
	}

	public static void AwardSuccess( )
	{
		curSelect.transform.parent.Find("Get").gameObject.SetActive(false);
		curSelect.transform.parent.Find("Complete").gameObject.SetActive(true);
	}
}
