/*
 * Shows and hides NavPanel and writes gold and charm into its labels. Init runs at the head of
 * each public method; it finds the panel and labels once and binds the three buttons to the
 * achievement, ball and about views.
 */
using UnityEngine;

public class ViewNav {
	private static bool isInit;

	private static GameObject Panel;
	private static UILabel Gold;
	private static UILabel Charm;

	public static void SimpleOpen()
	{
		Init();
		Panel.SetActive(true);
		InfoUpdate();
	}

	public static void Close()
	{
		Init();
		Panel.SetActive(false);
	}

	//刷新玩家的金砖和魅力
	public static void InfoUpdate()
	{
		Init();
		Gold.text=PlayerInfo.Gold.ToString();
		Charm.text=PlayerInfo.Charm.ToString();
	}

	private static void Init()
	{
		if(isInit)
		{
			return;
		}
		isInit=true;

		// Transform.Find looks through children, so this works while NavPanel is still inactive;
		// only UI Root must be active.
		Panel=ViewGlobal.UIRoot.transform.Find("NavPanel").gameObject;
		Gold=Panel.transform.Find("Top/Gold").GetComponent<UILabel>();
		Charm=Panel.transform.Find("Top/Charm").GetComponent<UILabel>();

		EventDelegate.Set(Panel.transform.Find("Btn_Achv").GetComponent<UIButton>().onClick,ViewAchv.Open);
		EventDelegate.Set(Panel.transform.Find("Btn_Ball").GetComponent<UIButton>().onClick,ViewBall.Open);
		EventDelegate.Set(Panel.transform.Find("Btn_About").GetComponent<UIButton>().onClick,ViewAbouting.Open);
	}
}
