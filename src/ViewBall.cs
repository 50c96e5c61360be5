/*
 * Runs a drop-ball mini game. A ball hangs from a swinging line until the start button turns on
 * its gravity, and five priced boxes are placed below and shuffled. Open builds the boxes and
 * resets the swing, and Close destroys the boxes, so every Open rebuilds them. Each start uses one
 * of the balls counted in PlayerPrefs key BallGame. GetGold shows a rising label, posts the award
 * and updates the player's gold from the reply.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class ViewBall  {

	/// <summary>
	/// Price labels for boxes 0 to 4, indexed in step with boxPositions.
	/// </summary>
	public static string[] price={"1","1","2","3","5"};
	public static Vector3[] boxPositions=new Vector3[5];
	private static bool isInit;
	
	private static GameObject Panel;
	public static UIButton Btn;
	public static UIButton Btn_Close;

	private static GameObject Line;	
	private static GameObject ball;
	private static Transform boxes;
	private static Transform obstacles;

	private static GameObject prop;

	private static int lastNum;
	private static UILabel lastNumLabel;

	public static void Open()
	{
		Init();
		BoxInit();
		Panel.SetActive(true);
		ViewNav.Close();
		SoundManage.PlayBGM("sound_smallgame");
		Reset();
		// A player with no saved count starts with 10 balls.
		lastNum=PlayerPrefs.GetInt("BallGame",10);
		lastNumLabel.text=lastNum.ToString();
	}
	
	private static void Init()
	{
		if(!isInit)
		{
			isInit=true;
			
			Panel=ViewGlobal.UIRoot.transform.Find("BallPanel").gameObject;
			Line=Panel.transform.Find("Line").gameObject;
			ball=Line.transform.Find("ball").gameObject;
			Btn=Panel.transform.Find("Btn").GetComponent<UIButton>();
			Btn_Close=Panel.transform.Find("Btn_Close").GetComponent<UIButton>();
			EventDelegate.Set(Btn_Close.onClick,Close);

			EventDelegate.Set(Btn.onClick,ClickStart);

			boxes=Panel.transform.Find("boxes");
			obstacles=Panel.transform.Find("obses");

			prop=Panel.transform.Find("prop").gameObject;
			lastNumLabel=Panel.transform.Find("Top/Num").GetComponent<UILabel>();
		}
	}


	private static void ClickStart()
	{
		if(lastNum<=0)
		{
			ViewMsg.SimpleOpen("没有多余的球了，明天再来！");
			return;
		}

		// A start needs at least one ball left and at least 2 gold according to
		// PlayerInfo.GoldEnough.
		if(!PlayerInfo.GoldEnough(2))
		{
			ViewMsg.SimpleOpen("啊哦！金砖不够");
			return;
		}

		ball.GetComponent<Rigidbody2D>().gravityScale=0.3f;	//开始下降
		// Moving the ball to the panel detaches it from the swinging line, so it falls from
		// wherever the swing has carried it.
		ball.transform.SetParent(Panel.transform);
		Btn.gameObject.SetActive(false);
		Btn_Close.gameObject.SetActive(false);

		lastNum--;
		PlayerPrefs.SetInt("BallGame",lastNum);
		lastNumLabel.text=lastNum.ToString();
	}

	private static void BoxInit()
	{
		GameObject box=Panel.transform.Find("box").gameObject;
	
		int offX=-180;
		int offY=-350;

		for (int i=0;i<5;i++) {
			GameObject curItem=NGUITools.AddChild(Panel,box);
			curItem.SetActive(true);
			curItem.name="box_"+i;
			curItem.transform.parent=boxes;
			// Boxes sit 90 units apart starting at x -180: box 0 is at -180, box 4 at 180, and all
			// are at y -350.
			int num=90*i;
			curItem.transform.localPosition=new Vector3(offX+num,offY);

			boxPositions[i]=curItem.transform.localPosition;
			
			curItem.transform.Find("price").GetComponent<UILabel>().text=price[i];

		}

	}

	public static void Change()
	{
		Hashtable map=new Hashtable();
		System.Random random = new System.Random();

		int count=5;

		Btn.gameObject.SetActive(true);
		// Draws distinct indices 0 to 4 at random. The n-th new index k sends box_(n-1) to the
		// home position of box k. With draws 3, 3, 0, box_0 goes to slot 3, the repeated 3 is
		// skipped, and box_1 goes to slot 0.
		while (map.Count < count) {//换位置的时候不会切换给更多的箱子
			int k = random.Next(5);
			if (!map.ContainsValue(k)) {
				map.Add(k,k); 
				boxes.Find("box_"+(map.Count-1)).DOPunchPosition(boxPositions[k],1f,10,1f,false);
				boxes.Find("box_"+(map.Count-1)).DOLocalMove(boxPositions[k],1f,false);
			}
		}
	}

	public static void Close()
	{
		NGUITools.DestroyChildren(boxes);
		Panel.SetActive(false);
		ViewNav.SimpleOpen();
	}

	public static void GetGold(GameObject obj,string value)	//金币的id
	{
		prop.SetActive(true);
		prop.transform.localScale=Vector3.one;
		prop.transform.position=obj.transform.position;
		prop.transform.Find("value").GetComponent<UILabel>().text="+"+value;

		// The label rises 50 units from its current spot over 0.5 seconds, then shrinks to nothing
		// after a 1-second delay and is hidden.
		prop.transform.DOLocalMoveY(50,0.5f).SetRelative();
		prop.transform.DOScale(Vector3.zero,0.5f).SetDelay(1f).OnComplete(HideProp);

		HTTPSend.BallAward(value,new MsgSend.CallBack(AwardResult));

	}

	private static void HideProp()
	{
		prop.SetActive(false);
	}

	private static void AwardResult(Hashtable table)
	{
		int gold=int.Parse(table["gold"].ToString());
		PlayerInfo.SetGold(gold);
		ViewNav.InfoUpdate();
	}


	public static void Reset()
	{
		Change();
		ball.transform.SetParent(Line.transform);
		// Kills the previous swing tween before resetting the angle, so that tweens do not stack
		// across rounds.
		Line.transform.DOKill();
		Line.transform.rotation=Quaternion.Euler(new Vector3(0,0,-65));
		ball.transform.localPosition=new Vector3(0,-85);
		ball.transform.localRotation=Quaternion.Euler(Vector3.zero);
		ball.GetComponent<Rigidbody2D>().gravityScale=0;
		// Swings from -65 to 65 degrees and back, linearly, one second per side, looping until the
		// next Reset kills it.
		Line.transform.DORotate(new Vector3(0,0,65),1).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
		Btn_Close.gameObject.SetActive(true);
		Btn.gameObject.SetActive(true);
		ball.SetActive(true);
	}
}
