/*
 * Drives the shared net box, message box and tip under UI Root. Init finds these objects once,
 * binds OK to close the box and binds Retry to close it and then run the stored callback. Every
 * public path runs Init before it touches them, so UI Root must be active at the first call.
 */
using UnityEngine;
using DG.Tweening;

public class ViewMsg {
	private static bool isInit;

	private static GameObject NetBox;
	private static GameObject MsgBox;
	private static GameObject Tip;
	private static UIButton Btn_Retry;
	/// <summary>
	/// Set by each Open, so a later message replaces an earlier callback; null when no retry is
	/// offered.
	/// </summary>
	private static EventDelegate.Callback retry;

	private static void Init()
	{
		if(isInit)
		{
			return;
		}
		isInit=true;

		Transform root=ViewGlobal.UIRoot.transform;
		NetBox=root.Find("NetBox").gameObject;
		MsgBox=root.Find("MsgBox").gameObject;
		Tip=root.Find("Tip").gameObject;
		Btn_Retry=MsgBox.transform.Find("Btn_Retry").GetComponent<UIButton>();
		EventDelegate.Set(MsgBox.transform.Find("Btn_OK").GetComponent<UIButton>().onClick,Close);
		EventDelegate.Set(Btn_Retry.onClick,Retry);
	}

	//网络等待框
	public static void NetBoxEnable(bool enable)
	{
		Init();
		NetBox.SetActive(enable);
	}

	//等待框，最多显示10秒
	public static void NetBoxShowTime()
	{
		NetBoxEnable(true);
		DOVirtual.DelayedCall(10f,()=>NetBoxEnable(false));
	}

	public static void SimpleOpen(string msg)
	{
		Open(msg,null);
	}

	//断网又没有本地存档
	public static void SaveErr()
	{
		SimpleOpen("没有本地存档，请连接网络后重新登录");
	}

	//网络错误，可重试
	public static void NetError(string msg,EventDelegate.Callback callBack)
	{
		Open(msg,callBack);
	}

	private static void Open(string msg,EventDelegate.Callback callBack)
	{
		Init();
		retry=callBack;
		MsgBox.SetActive(true);
		MsgBox.transform.Find("Label").GetComponent<UILabel>().text=msg;
		// Retry shows only when a callback exists, so Retry never runs a null callback.
		Btn_Retry.gameObject.SetActive(callBack!=null);
	}

	private static void Close()
	{
		MsgBox.SetActive(false);
	}

	private static void Retry()
	{
		Close();
		retry();
	}

	//提示，2秒后消失
	public static void ShowTip(Vector3 pos,string msg)
	{
		Init();
		Tip.SetActive(true);
		Tip.transform.localPosition=pos;
		Tip.transform.Find("Label").GetComponent<UILabel>().text=msg;
		DOVirtual.DelayedCall(2f,()=>Tip.SetActive(false));
	}
}
