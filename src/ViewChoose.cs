/*
 * Shows a choice panel of up to four buttons for a plot choice id. Each used button is renamed to
 * its button id and labelled from the plot text. The buttons are then placed in random order in
 * fixed rows and scaled in one after another. Clicking a button jumps the dialog to that id and
 * plays a great or bad effect for event ids 1 and 2.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class ViewChoose  {
	
	private static bool isInit;

	private static GameObject Panel;
	private static Transform[] btns=new Transform[4];

	/// <summary>
	/// Row heights for up to four buttons; a choice with more than four buttons would index past
	/// these arrays.
	/// </summary>
	private static int[] posY=new int[]{0,-70,-140,-210};
	
	public static void Open(int id)
	{
		Init();
		Panel.SetActive(true);
		ShowBtns(id);
	}

	private static void Init()
	{
		if (isInit)
		{
			return;
		}
		
		isInit = true;
		
		Panel = ViewGlobal.UIRoot.transform.Find("GamePanel/ChoosePanel").gameObject;

		Transform Btns=Panel.transform.Find("Btns");

		for (int i=0;i<4;i++)	//the number of buttons
		{
			btns[i]=Btns.Find("Btn_"+i);
			EventDelegate.Set(btns[i].GetComponent<UIButton>().onClick,JumpToStep);
		}
		
	}

	//选择界面弹出所有按钮
	private static void ShowBtns(int id)
	{
		SelectObject select=PlotData.GetChoose(id);

		SoundManage.MusicPlay(select.musicId);
		
		int number=select.btns.Length;
		
		ArrayList TurnList=new ArrayList();
		

		for (int i =0; i<4; i++)
		{
			// All four buttons are hidden first, so buttons left over from a larger earlier choice
			// stay hidden.
			btns[i].gameObject.SetActive(false);
		}

		for (int i=0;i<number;i++) 
		{
			btns[i].name=select.btns[i].ToString();
			
			BtnObject data=PlotData.GetBtn(select.btns[i]);		//getbtn by btnid
			int textId=data.textId;	//get text by  textid
			
			btns[i].Find("Label").GetComponent<UILabel>().text=PlotData.GetText(textId);
			
			TurnList.Add(btns[i]);
			
		}

		for (int  i=0;i<number;i++)
		{
			// Picks a random remaining button for each row, and removing it from TurnList uses
			// each button once. For example, three buttons fill rows y 0, -70 and -140 in shuffled
			// order, each appearing 0.2 seconds after the previous one.
			Transform btn=(Transform)TurnList[Random.Range(0,TurnList.Count)];

			btn.gameObject.SetActive(true);
			btn.localPosition=new Vector3(0,posY[i]);
			
			btn.DOScale(Vector3.zero,0.3f).From().SetDelay(i*0.2f);

			TurnList.Remove(btn);
			
		}
	}

	private static void JumpToStep()
	{
		Panel.SetActive(false);
		
		// Parses back the name set in ShowBtns, so the same id drives both the dialog jump and the
		// effect lookup.
		int stepid=int.Parse(UIButton.current.name);
		DialogControl.Instance.JumpToStep(stepid);
		
		BtnObject obj=PlotData.GetBtn(stepid);
		
		if(obj.eventId==1)	
		{	
			Effect.Play("Effect_Great",new Vector3(0,0.3f));
			SoundManage.SoundPlay("sound_great");
		}
		
		if(obj.eventId==2)	
		{	
			Effect.Play("Effect_Bad",new Vector3(0,0.3f));
			SoundManage.SoundPlay("sound_bad");
		}
		
	}
}
